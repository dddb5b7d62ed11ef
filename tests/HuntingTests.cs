/*
 * Tests creature behaviour around hunting: a peaceful creature wandering and fleeing between
 * waypoints, predators eating or marking dead creatures, prey watched until it is eatable, and a
 * timed poison attack paying for kills. Near is the spot one unit right of the player. Prey
 * freezes the peaceful creature there and returns its Health, so the player's trigger sees it
 * without movement.
 */
using System.Collections.Generic;
using GameManagement;
using UnityEngine;
using Xunit;
using static UnityEngine.EngineHost;

public class HuntingTests : WorldTest
{
    static Vector3 Near(Scene1 s) => s.player.transform.position + Vector3.right;
    static Health Prey(Scene1 s) { s.peaceful.GetAbility<MoveAbility>().moveSpeed = 0f; s.peaceful.transform.position = Near(s); return s.peaceful.GetAbility<Health>(); }

    [Fact]
    public void PeacefulWandersThenFleesWaypointByWaypoint()
    {
        var s = Scene1.Build();
        var m = s.peaceful.transform; var path = m.GetComponent<PathFindAbility>(); var peace = m.GetComponent<PeacefulAbility>();
        peace.refreshTime = 0.5f; Run(4.8f); // first Act at 5 s
        var seen = new HashSet<Transform>();
        // The target is sampled every half second for 15 s to collect the set of places the
        // creature chose.
        for (int i = 0; i < 30; i++) { Run(0.5f); seen.Add(path.target); }
        Assert.Subset(new HashSet<Transform>(s.wayPoints) { m }, seen); // stays, or heads for waypoints
        Assert.True(seen.Contains(m) && seen.Count > 2);
        peace.refreshTime = 100f; Run(0.6f); // no Act during the flight
        // Damage is applied away from every waypoint, so the next frame's target must be a flight
        // waypoint and not the creature's own position.
        m.position = new Vector3(25f, 0.5f, 25f); // off every waypoint
        m.GetComponent<Health>().ApplyDamage(10f, true, true);
        Frame();
        Transform wp = path.target;
        Assert.Contains(wp, s.wayPoints);
        // The test waits up to 1500 frames for the target to change, then checks the creature
        // really stood within reachDistance of the old waypoint.
        for (int i = 0; i < 1500 && path.target == wp; i++) Frame();
        // next picked only once PathFind walked it there
        Assert.InRange((wp.position - m.position).XZ().magnitude, 0f, path.reachDistance);
        Assert.Contains(path.target, s.wayPoints);
        Assert.False(path.TargetReached);
    }

    [Fact]
    public void PredatorEatsCreatureDeadOnEntry()
    {
        var s = Scene1.Build();
        var eat = s.player.GetAbility<EatAbility>();
        Frame();
        var sat = s.player.GetAbility<Satiety>(); sat.Value = 20f;
        Mission.Instance.CurrentTask.neededProgress = 2;
        // The prey is killed in the same frame it arrives within reach, and its tag switches to
        // specialFood.
        Prey(s).Value = 0f; Frame();
        Assert.Equal("specialFood", s.peaceful.tag);
        eat.button.PerformClick(); Run(0.1f);
        // Eating adds specialFoodWorth to the satiety of 20 and counts one of the two needed eats.
        Assert.Equal(20f + Food.specialFoodWorth, sat.Value);
        Assert.True(s.peaceful == null && !eat.button.gameObject.activeSelf);
        Assert.Equal("1/2", MissionManager.Instance.taskProgress);
    }

    [Fact]
    public void PredatorWithoutEatAbilityMarksTheDeadThatComesAndGoes()
    {
        var s = Scene1.Build();
        // The wolf is built only from components and has no EatAbility. Its trigger collider is
        // wired in by hand.
        var wolf = new GameObject("Wolf", typeof(Animal), typeof(BoxCollider), typeof(PlayerTriggerCollider), typeof(PredatorAbility));
        wolf.GetComponent<BoxCollider>().isTrigger = true;
        wolf.GetComponent<PredatorAbility>().triggerCollider = wolf.GetComponent<PlayerTriggerCollider>();
        Frame();
        s.peaceful.GetAbility<Health>().Value = 0f; s.peaceful.transform.position = Vector3.up * 0.5f + Vector3.back * 20f; Frame();
        wolf.transform.position = s.peaceful.transform.position; Frame();
        Assert.Equal("specialFood", s.peaceful.tag);
        // Nothing is asserted after the wolf leaves. WorldTest.Dispose still fails the test if any
        // script logged an error when the dead creature left the trigger.
        wolf.transform.position = Vector3.zero; Frame();
    }

    [Fact]
    public void PredatorWatchesLivingPreyUntilDeadAndEatable()
    {
        var s = Scene1.Build();
        var go = new GameObject("Grab"); go.transform.SetParent(s.player.transform, false);
        var grab = go.AddComponent<GrabAbility>(); var eat = s.player.GetAbility<EatAbility>();
        // The prey is neutral and marked uneatable, so neither eating nor grabbing may start even
        // after it dies.
        var h = Prey(s); h.tag = "neutral"; h.isUneatable = true;
        Run(0.3f);
        Assert.False(eat.IsActive); // alive
        h.ApplyDamage(100f, true, true); Run(0.3f);
        Assert.False(eat.IsActive || grab.IsActive); // uneatable
        h.isUneatable = false; Run(0.3f);
        Assert.Equal("food", h.tag);
        // Once eatable, the dead prey counts as ordinary food, worth foodWorth rather than the
        // special value.
        Assert.True(eat.button.gameObject.activeSelf && grab.IsActive && eat.food.worth == Food.foodWorth);
        // Moving the body ten units away takes it out of reach and clears the pending food.
        h.transform.position += Vector3.right * 10f; Run(0.1f);
        Assert.False(eat.IsActive || eat.food != null);
    }

    static Health Foe(Scene1 s, Vector3 at, float hp, System.Type mark)
    {
        var h = new GameObject("Foe", typeof(Animal), typeof(Health), typeof(BoxCollider), mark).GetComponent<Health>();
        // Side 1 puts the foe on the enemy side. The mark component decides which kind of creature
        // it is.
        h.animal.side = 1;
        h.transform.position = Near(s) + at;
        h.Value = h.maxValue = hp;
        return h;
    }

    [Fact]
    public void PoisonHitsEnemiesSixTimesAndPaysKills()
    {
        var s = Scene1.Build();
        Mission.Instance.taskTypes = new[] { TaskType.KillPeacefulAnimal, TaskType.KillPredator, TaskType.KillBoss };
        Mission.Instance.difficulty = 2; // a task: 1 kill, pays 50
        var mouse = Prey(s); mouse.Value = 20f;
        s.mate.transform.position = Near(s) + Vector3.back; // own side
        var wolf = Foe(s, Vector3.forward, 40f, typeof(AgressiveAbility));
        var boss = Foe(s, Vector3.left, 120f, typeof(BossAbility));
        var poison = s.player.GetAbility<PoisonAttackAbility>(); poison.level = 2; // 10 + 2 * 5 a hit
        Run(0.1f); poison.button.PerformClick();
        // The press deals the first 20-point hit: the mouse dies (20 to 0), the wolf drops from 40
        // to 20 and the boss from 120 to 100.
        Assert.Equal(new[] { 0f, 20f, 100f, 75f }, new[] { mouse.Value, wolf.Value, boss.Value, GameManager.Instance.money });
        Assert.Equal(100f / 120f, s.player.GetAbility<AttackAbility>().enemyHealthBar.fillAmount, 3);
        // No second hit has landed 0.9 s later; by 1.1 s it has, so the hits come about once per
        // second.
        Run(0.9f);
        Assert.Equal(20f, wolf.Value);
        Run(0.2f);
        Assert.Equal(new[] { 0f, 80f, 175f }, new[] { wolf.Value, boss.Value, GameManager.Instance.money });
        Run(5f);
        // By then six hits have brought the boss from 120 to 0, while the mate on the player's
        // side keeps its full 100 health.
        Assert.Equal(new[] { 0f, 100f, 325f }, new[] { boss.Value, s.mate.GetAbility<Health>().Value, GameManager.Instance.money });
        Assert.Null(Mission.Instance.CurrentTask); // each kill counted its own task
    }
}
