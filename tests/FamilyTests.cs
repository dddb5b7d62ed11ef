/*
 * Tests the family cycle: recruiting a mate, laying eggs at home, hatching them by feeding,
 * growing or starving the children, restoring the saved counts, and scaling particles with age.
 * The constructor builds a new Scene1 for each test, and the properties read the player's
 * abilities on demand. GoHome and Feed are shared steps that advance the engine by whole frames.
 * Kids counts only objects tagged "child" that are inside the player's trigger collider at that
 * moment, so children elsewhere in the world are not counted.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FamilyTests : WorldTest
{
    Scene1 s;
    public FamilyTests() => s = Scene1.Build();
    GetAllysAbility Allys => s.player.GetAbility<GetAllysAbility>();
    MakeChildAbility Make => s.player.GetAbility<MakeChildAbility>();
    GameManager Gm => GameManager.Instance;
    int Kids => s.player.GetComponentInChildren<PlayerTriggerCollider>().collidedObjects.Count(g => g.CompareTag("child"));

    // Recruits the mate by a press and walks home with it.
    void GoHome()
    {
        EngineHost.Frame();
        // The mate is moved within the player's reach one frame before the press, so the press
        // finds it as a recruitable ally.
        s.mate.transform.position = new Vector3(1.5f, 0.5f, 1f);
        EngineHost.Frame();
        Allys.button.PerformClick();
        // The player moves away and four seconds pass, so the recruited mate follows; the first
        // test then expects it within 2.5 units of the player.
        s.player.transform.position = new Vector3(9f, 0.5f, 0f);
        EngineHost.Run(4f);
    }

    static void Feed(Vector3 at, int times)
    {
        for (int i = 0; i < times; i++)
        {
            // Each piece of food is a bare collider tagged "food" at the given spot. A frame is
            // run after each one so every piece is handled separately.
            new GameObject("Food") { tag = "food" }.AddComponent<BoxCollider>().transform.position = at;
            EngineHost.Frame();
        }
    }

    [Fact]
    public void MateBroughtHomeLaysEggsThatHatchAndGrow()
    {
        EngineHost.Frame();
        // Nine Eat steps are done beforehand; once the mate is recruited, the assertion below
        // expects one ally and 100 money.
        Mission.Progress(TaskType.Eat, 9);
        GoHome();
        Assert.Equal((1, 100), (PlayerPrefs.GetInt("alliesCount"), Gm.money));
        Assert.InRange(Vector3.Distance(s.mate.transform.position, s.player.transform.position), 0f, 2.5f);
        Make.button.PerformClick();
        Assert.Equal(s.home.transform.position, s.mate.transform.position);
        // The press starts a fade that is fully black after 3.5 s and clear again 4 s later.
        EngineHost.Run(3.5f);
        Assert.True(UIController.Instance.fadeColor == Color.black);
        EngineHost.Run(4f);
        Assert.Equal(0f, UIController.Instance.fadeColor.a);
        // Making eggs uses up the ally: the mate is flagged, leaves the ally list, alliesCount
        // drops from 1 to 0, and money rises from 100 to 150.
        Assert.Equal((true, 0, 0, 150), (s.mate.GetAbility<AllyAbility>().iFuckedWithYou, Allys.allies.Count, PlayerPrefs.GetInt("alliesCount"), Gm.money));
        Vector3 eggs = s.home.transform.position + Vector3.up * 0.25f;
        Assert.Equal(eggs, Make.eggsObject.transform.position);
        // Three feedings at the egg spot hatch two children within 5 s. Money rises by 100 to 250,
        // and the info line asks for five more feedings.
        Feed(eggs, 3);
        EngineHost.Run(5f);
        Assert.Equal((2, 2, 250, "Feed your childs 5 times"), (Kids, PlayerPrefs.GetInt("childsCount"), Gm.money, Gm.info));
        // Five feedings at the player's position grow one child away: Kids goes from 2 to 1, money
        // reaches 300, and the mission has no task left.
        Feed(s.player.transform.position, 5);
        EngineHost.Frame();
        Assert.Equal((1, 1, 300, null), (Kids, PlayerPrefs.GetInt("grownChildsCount"), Gm.money, Mission.Instance.CurrentTask));
        Make.MakeEggs(); // a later clutch hatches by feeding too
        Feed(eggs, 3);
        EngineHost.Run(5f);
        Assert.Equal(3, Kids);
    }

    /// <summary>
    /// Either the home is destroyed or the mate is made neutral. The button is still shown, but
    /// pressing it only hides it: no eggs appear and no fade starts.
    /// </summary>
    [Theory, InlineData(false), InlineData(true)]
    public void PressWithoutMateOrHomeDoesNothing(bool noHome)
    {
        GoHome();
        if (noHome) Object.Destroy(s.home);
        else s.mate.GetAbility<AllyAbility>().MakeThisAllyNeutral();
        EngineHost.Frame();
        Assert.True(Make.button.gameObject.activeSelf);
        Make.button.PerformClick();
        EngineHost.Run(8f);
        Assert.Equal((false, null, 0f), (Make.button.gameObject.activeSelf, Make.eggsObject, UIController.Instance.fadeColor.a));
    }

    [Fact]
    public void UnfedChildrenStarveWithTheirMother()
    {
        EngineHost.Frame();
        // The first task needs three eats and one is already done, so the test can check that
        // starvation resets that progress to 0/3.
        Mission.Instance.tasks[0].neededProgress = 3;
        Mission.Progress(TaskType.Eat, 1);
        GoHome();
        Make.button.PerformClick();
        EngineHost.Run(7.5f);
        Feed(Make.eggsObject.transform.position, 3);
        EngineHost.Run(5f);
        Assert.Equal(2, Kids);
        // With no feeding for 61 s, the mate is destroyed and the children are gone.
        EngineHost.Run(61f);
        Assert.True(s.mate == null);
        Assert.Equal((0, 0, "0/3", "All your childs starved to death."), (Kids, PlayerPrefs.GetInt("childsCount"), MissionManager.Instance.taskProgress, Gm.info));
    }

    [Fact]
    public void NewRunRestoresMissionSavesAndRestartZeroesThem()
    {
        string[] keys = { "alliesCount", "childsCount", "grownChildsCount" };
        // Every live count is set to 3 and every mission_ copy to 1. In mission mode the rebuilt
        // scene shows one ally, not three.
        foreach (string k in keys) { PlayerPrefs.SetInt(k, 3); PlayerPrefs.SetInt("mission_" + k, 1); }
        PlayerPrefs.Save();
        EngineHost.Reset();
        s = Scene1.Build();
        MissionManager.Instance.missionMode = true;
        EngineHost.Frame();
        s.player.transform.position = new Vector3(1f, 0.5f, 0f);
        EngineHost.Frame();
        Assert.Equal((2, 1), (Kids, Allys.alliesCount));
        Assert.Equal(1f, Assert.Single(Allys.allies).GetAbility<AgeAbility>().currentAge);
        // Restart followed by a fresh engine must leave all six keys at zero.
        Make.Restart();
        EngineHost.Reset();
        Assert.All(keys, k => Assert.Equal((0, 0), (PlayerPrefs.GetInt(k), PlayerPrefs.GetInt("mission_" + k))));
    }

    [Theory, InlineData(ChangeParticleEnum.All), InlineData(ChangeParticleEnum.Main), InlineData(ChangeParticleEnum.Shape)]
    public void ParticlesScaleWithAgeClampedInTheirMode(ChangeParticleEnum mode)
    {
        AgeAbility age = new GameObject("Age").AddComponent<AgeAbility>();
        var go = new GameObject("Fx");
        go.SetActive(false);
        ParticleSystem ps = go.AddComponent<ParticleSystem>();
        var main = ps.main;
        main.startSize = new ParticleSystem.MinMaxCurve(1f, 2f);
        main.startLifetime = new ParticleSystem.MinMaxCurve(4f, new AnimationCurve());
        ShapeParticleSystem sps = go.AddComponent<ShapeParticleSystem>();
        (sps.ageAbility, sps.mode, sps.MinValue, sps.MaxValue) = (age, mode, 1.5f, 0.25f);
        go.SetActive(true);
        foreach ((float a, float f) in new[] { (0.1f, 0.25f), (9f, 1.5f) })
        {
            age.SetAge(a);
            // Shape mode scales only the shape radius and scale, Main mode scales only startSpeed,
            // startSize and lifetime, and All scales both. The bases are speed 5, size 1 to 2 and
            // lifetime multiplier 4.
            float sh = mode != ChangeParticleEnum.Main ? f : 1f, mn = mode != ChangeParticleEnum.Shape ? f : 1f;
            var m = ps.main;
            Assert.Equal(new[] { sh, sh, 5f * mn, mn, 2f * mn, 4f * mn },
                new[] { ps.shape.radius, ps.shape.scale.x, m.startSpeed.constant, m.startSize.constantMin, m.startSize.constantMax, m.startLifetime.curveMultiplier });
        }
    }
}
