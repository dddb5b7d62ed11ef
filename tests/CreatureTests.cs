/*
 * Runs xUnit checks of the creature abilities. Each test builds a fresh scene with Scene1.Build
 * and adjusts abilities or stats on the player or its mate. It then advances time through
 * EngineHost's Frame and Run and asserts on velocity, angles, animator parameters and stat values.
 * The water tests move the player between the Water and Land points so that its triggers change.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.EngineHost;

public class CreatureTests : WorldTest
{
    /// <summary>
    /// Records each object passed to CheckItem and UncheckItem and answers every check with false,
    /// so the two lists show what the trigger collider reported.
    /// </summary>
    public class Probe : Ability
    {
        public List<GameObject> ins = new(), outs = new();
        public override bool CheckItem(GameObject o) { ins.Add(o); return false; }
        public override void UncheckItem(GameObject o) => outs.Add(o);
    }

    /// <summary>
    /// Land is at the origin, Water ten units along -x and Far twenty along +x, all at height 0.5;
    /// the tests place the player or a rock at these points.
    /// </summary>
    static readonly Vector3 Water = new(-10f, 0.5f, 0f), Land = new(0f, 0.5f, 0f), Far = new(20f, 0.5f, 0f);
    /// <summary>
    /// Passes when the two vectors are within 1e-3 of each other, and prints the actual value on
    /// failure.
    /// </summary>
    static void Near(Vector3 e, Vector3 a) => Assert.True((e - a).magnitude < 1e-3f, $"{a}");
    // As the joystick does: the input is set every frame.
    static void Drive(MoveAbility m, Vector3 input, int frames) { for (int i = 0; i < frames; i++) { m.moveDirection = input; Frame(); } }

    [Fact]
    public void Move()
    {
        var s = Scene1.Build(); var p = s.player; var m = p.GetAbility<MoveAbility>(); var model = p.animator.transform;
        // With rotateZ on, a body tilted 30 degrees about x must stand upright again after one
        // second of frames.
        m.rotateZ = true; p.transform.rotation = Quaternion.Euler(30f, 0f, 0f); Run(1f);
        Assert.True(p.transform.up.y > 0.999f);
        Drive(m, Vector3.forward, 50);
        // Fifty frames of forward input must settle the body at a speed of 2 along z.
        Near(new(0f, 0f, 2f), p.rb.velocity);
        Assert.True(p.animator.GetFloat("moveForward") > 0.5f);
        Drive(m, Vector3.right, 50);
        // Right input must turn the body to face +x, with yaw within 0.1 of 90 degrees and the
        // rotate parameter at 1.
        Assert.True(Mathf.Abs(p.transform.eulerAngles.y - 90f) < 0.1f && p.animator.GetFloat("rotate") == 1f);
        Drive(m, Vector3.back, 25);
        // With the body facing +x, 25 frames of back input are expected to give 0.6 along -x and
        // to move the model away from its local origin.
        Near(new(-0.6f, 0f, 0f), p.rb.velocity);
        Assert.NotEqual(Vector3.zero, model.localPosition);
        // Deactivating movement through the home object must reset the model's local position and
        // rotation.
        m.AddDeactivator(s.home);
        Assert.True(model.localPosition == Vector3.zero && model.localRotation == Quaternion.identity);
        Drive(m, Vector3.right, 25);
        Assert.Equal(90f, p.transform.eulerAngles.y, 1);
        m.moveSound = new AudioClip(); // a sound not yet played starts, pauses and resumes with the body's speed
        foreach (float v in new[] { 5f, 0f, 5f }) { p.rb.velocity = Vector3.forward * v; Frame(); Frame(); Assert.Equal(v > 0f, p.audioSource.isPlaying); }
    }

    [Fact]
    public void Jump()
    {
        var p = Scene1.Build().player; var j = p.GetAbility<JumpAbility>(); j.level = 2;
        // One frame runs before the click; a level-2 jump must leave endurance at 90 and give 7.5
        // up and 4.5 forward.
        Frame(); j.button.PerformClick();
        Assert.True(p.GetAbility<Endurance>().Value == 90f && p.animator.GetBool("jump"));
        Near(new(0f, 7.5f, 4.5f), p.rb.velocity);
    }

    [Fact]
    public void Drink()
    {
        var p = Scene1.Build().player; var d = p.GetAbility<DrinkAbility>(); var w = p.GetAbility<WaterStat>();
        // On land a click must leave water at 50; after one frame at Water, the ability and its
        // button turn on and a click adds 20.
        Frame(); d.button.PerformClick();
        Assert.Equal(50f, w.Value);
        p.transform.position = Water; Frame();
        Assert.True(d.IsActive && d.button.gameObject.activeSelf);
        d.button.PerformClick(); Assert.Equal(70f, w.Value);
        p.transform.position = Land; Frame();
        Assert.False(d.IsActive || d.button.gameObject.activeSelf);
    }

    [Fact]
    public void Sink()
    {
        var p = Scene1.Build().player; var h = p.GetAbility<Health>(); var sink = p.GetAbility<SinkAbility>();
        p.GetAbility<Satiety>().Value = 0f;
        // Satiety is zero and the player stays in water from here; no damage is expected in the
        // first 2.9 seconds.
        Frame(); p.transform.position = Water;
        Run(2.9f);
        Assert.Equal(100f, h.Value);
        Run(1.1f); float first = 100f - h.Value, at4 = h.Value; Run(1f);
        Assert.True(first > 4.5f && first < 5.5f && at4 - h.Value > first); // about SinkDamage a second, whatever the frame rate
        // Leaving the water stops the damage but keeps the ability active; it turns off only after
        // health reaches zero.
        p.transform.position = Land; Frame();
        float left = h.Value; Run(1f);
        Assert.True(left == h.Value && sink.IsActive);
        h.Value = 0f; Run(0.2f);
        Assert.False(sink.IsActive);
    }

    /// <summary>
    /// At level 2, starting from health 50, one second with satiety 0.2 must add 1.5, and with
    /// satiety 0.1 must add nothing, to three decimals.
    /// </summary>
    [Theory, InlineData(0.2f, 1.5f), InlineData(0.1f, 0f)]
    public void Regeneration(float satiety, float perSecond)
    {
        var p = Scene1.Build().player; var h = p.GetAbility<Health>();
        p.GetAbility<RegenerationAbility>().level = 2;
        p.GetAbility<Satiety>().Value = satiety; h.Value = 50f;
        Run(1f);
        Assert.Equal(50f + perSecond, h.Value, 3);
    }

    [Fact]
    public void PerLevelStats()
    {
        var go = Scene1.Build().mate.gameObject; float[] v = { 1f, 2f, 3f };
        var f = go.AddComponent<FatigueAbility>(); var d = go.AddComponent<FlightDistanceAbility>(); var sp = go.AddComponent<FlightSpeedAbility>(); var vec = go.AddComponent<FlightVectorAbility>();
        // With stats {1, 2, 3}, each ability reads the entry at its level: level 1 gives 2 and
        // level 2 gives 3, and the speed ability keeps its default level and gives 1.
        f.perLevelStats = d.perLevelStats = sp.perLevelStats = vec.perLevelStats = v;
        f.level = 1; d.level = 2; vec.level = 1;
        Frame();
        Assert.Equal(new[] { 2f, 3f, 1f, 2f }, new[] { f.currentFatigue, d.currentDistance, sp.currentSpeed, vec.currentVector });
    }

    [Fact]
    public void Customize()
    {
        var s = Scene1.Build(); var c = s.player.GetAbility<CustomizeAbillity>();
        // Twelve extra customizers with three choices each; after one frame, their selections
        // together must be exactly 0, 1 and 2.
        var bots = Enumerable.Range(0, 12).Select(_ => s.mate.gameObject.AddComponent<CustomizeAbillity>()).ToList();
        bots.ForEach(b => b.totalObjects = 3);
        Frame();
        Assert.Equal(new[] { 0, 1, 2 }, bots.Select(b => b.selected).Distinct().OrderBy(i => i));
        // The player's customizer starts with no selection, shown as -1, and SetCustom(3) must
        // select 0.
        Assert.Equal(-1, c.selected);
        c.SetCustom(3); Assert.Equal(0, c.selected);
    }

    [Fact]
    public void TriggerTracking()
    {
        var s = Scene1.Build(); var t = s.player.GetComponentInChildren<PlayerTriggerCollider>();
        var a = t.gameObject.AddComponent<Probe>(); var b = t.gameObject.AddComponent<Probe>();
        t.itemCheckers.AddRange(new[] { a, b });
        // The rock starts at Far and gets two box colliders, the second raised by 0.2, so each
        // collider can overlap the trigger on its own.
        var rock = new GameObject("Rock"); rock.transform.position = Far;
        rock.AddComponent<BoxCollider>(); rock.AddComponent<BoxCollider>().center = Vector3.up * 0.2f;
        Frame();
        // Physics.Step sends OnTriggerEnter for each overlapping collider pair, yet the rock must
        // be listed once after the ground, and both probes must see it.
        rock.transform.position = new(1f, 0.5f, 0f); Frame();
        Assert.Equal(new[] { s.ground, rock }, t.collidedObjects);
        Assert.True(a.ins.Contains(rock) && b.ins.Contains(rock) && a.outs.Count + b.outs.Count == 0);
        // Moving back to Far ends the overlap: the rock leaves collidedObjects and both probes
        // record it as gone.
        rock.transform.position = Far; Frame();
        Assert.Equal(new[] { s.ground }, t.collidedObjects);
        Assert.True(a.outs.Contains(rock) && b.outs.Contains(rock));
    }
}
