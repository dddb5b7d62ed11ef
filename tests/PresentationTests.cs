/*
 * Tests presentation and utility scripts: camera following with damping, wall clipping and fading,
 * billboards, animation helpers, click forwarding, scene cycling, settings loading, ad activation
 * with static batching, removal of fallen objects, and the random-array helpers. G builds a
 * positioned object, optionally inactive, so that components can be set up before they are
 * enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PresentationTests : WorldTest
{
    public class Hit : MonoBehaviour { public int n; void OnHit() => n++; }
    static GameObject G(float z = 0, bool on = true, float x = 0) { var g = new GameObject("g"); g.SetActive(on); g.transform.position = new Vector3(x, 0, z); return g; }

    [Theory]
    [InlineData(true, true, 0f, 1f, 10f, .5f)]
    [InlineData(true, true, 0f, 1f, 10f, .5f, false)] // no wall clip start: rate 1
    [InlineData(true, true, 5f, .27f, 2.7f, .135f)]
    [InlineData(true, true, 1.5f, 0f, 0f, 0f)] // a wall nearer than six radii: not behind the start
    [InlineData(true, false, 0f, 10f, 10f, 1f)]
    [InlineData(false, true, 0f, 0f, 0f, 1f)]
    public void Camera(bool target, bool damp, float wall, float z1, float z, float alpha, bool start = true)
    {
        var t = G(10).transform; t.rotation = Quaternion.Euler(0, 90, 0);
        if (wall > 0) G(wall).AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
        var r = G().AddComponent<Renderer>(); r.materials = new[] { new Material(), new Material() };
        var g = G(0, false); var f = g.AddComponent<SmoothFollow>(); f.target = target ? t : null; f.useDamping = damp; f.useWallClip = wall > 0;
        f.wallClipMask = 1; f.positionDamping = f.rotationDamping = 5; f.wallClipStartPos = start ? G().transform : null;
        f.transparentRenderers = new[] { r }; f.transparencyByDistanceCurve = AnimationCurve.Linear(0, 0, 1, .5f);
        // Console.Error is redirected so the test can check that a follower without a target
        // reports "no target".
        var err = new System.IO.StringWriter(); var old = Console.Error; Console.SetError(err);
        g.SetActive(true); EngineHost.Frame(); var p = g.transform.position.z;
        EngineHost.Run(5); Console.SetError(old);
        Assert.Equal((z1, z, !target), (MathF.Round(p, 3), MathF.Round(g.transform.position.z, 3), err.ToString().Contains("no target")));
        // The rotation should be the fraction z/10 of the way from identity to the target's
        // rotation. With no target it stays at identity.
        Assert.True(Quaternion.Angle(g.transform.rotation, Quaternion.Lerp(Quaternion.identity, t.rotation, z / 10)) < .5f);
        Assert.All(r.materials, m => Assert.Equal(alpha, m.color.a, 3));
    }

    [Theory, InlineData(10f, .5242f), InlineData(-5f, .0002f)]
    public void Billboard(float z, float scale)
    {
        var c = G(); c.tag = "MainCamera"; c.AddComponent<Camera>();
        var g = G(z, false, 3); g.AddComponent<Billboard>().size = 2; g.SetActive(true); EngineHost.Frame();
        // The object ends up facing the camera at the origin, and its scale depends on which side
        // of the camera it is on.
        Assert.True(Vector3.Angle(g.transform.forward, -g.transform.position) < 1);
        Assert.Equal(scale, g.transform.localScale.y, 4);
    }

    static CharacterAction A(string n, params CharacterAction.AnimationEvent[] e) =>
        new() { name = n, animationName = n.ToLower(), interrupt = true, mustEnd = e.Length > 0, events = e };
    [Fact]
    public void Animations()
    {
        // With an Animator present, SetBool and SetTrigger are forwarded to it as parameters.
        var g = G(0, false); var h = g.AddComponent<AnimationsHelper>(); var an = g.AddComponent<Animator>(); g.SetActive(true);
        h.SetBool("Run", true); h.SetTrigger("Jump");
        Assert.True(an.GetBool("Run") && an.GetBool("Jump"));
        g = G(0, false); var m = g.AddComponent<Animation>(); var hit = g.AddComponent<Hit>(); h = g.AddComponent<AnimationsHelper>();
        m.clip = new AnimationClip { name = "idle", length = 1 };
        m.AddClip(new AnimationClip { length = .5f }, "attack"); m.AddClip(new AnimationClip { length = 1 }, "walk");
        var a = h.actions = new[] { A("Idle"), A("Attack", new CharacterAction.AnimationEvent { functionName = "OnHit" }), A("Walk") };
        g.SetActive(true); EngineHost.Frame();
        h.SetTrigger("Attack"); h.SetBool("Walk", true); // attack plays at once; it must end, so walk is queued
        Assert.True(m.IsPlaying("attack") && hit.n == 1 && h.currentAction == a[1]);
        EngineHost.Run(.6f); // back to the default clip's action
        Assert.True(m.IsPlaying("walk") && h.currentAction == a[0]);
    }

    [Fact]
    public void Click()
    {
        var o = G(); var ch = G(); ch.transform.SetParent(o.transform); Hit a = o.AddComponent<Hit>(), b = ch.AddComponent<Hit>();
        // PerformClick calls the named function on the click object and also on its child.
        var c = G().AddComponent<ClickBehaviour>(); c.clickObject = o; c.clickFunction = "OnHit"; c.PerformClick();
        Assert.Equal((1, 1), (a.n, b.n));
    }

    [Theory, InlineData(1, 2), InlineData(2, 0)]
    public void NextScene(int from, int to)
    {
        // With three scenes, NextScene goes from index 1 to 2 and wraps from the last index back
        // to 0.
        SceneManager.sceneCountInBuildSettings = 3; SceneManager.LoadScene(from);
        G().AddComponent<SceneSwaper>().NextScene();
        Assert.Equal(to, SceneManager.GetActiveScene().buildIndex);
    }

    [Theory, InlineData(true, 0), InlineData(false, 1)]
    public void Settings(bool inScene, int scene)
    {
        // The saved volume must survive the engine reset and be loaded into the slider. Music has
        // no saved value and comes back as 1.
        PlayerPrefs.SetFloat("soundVolume", .25f); PlayerPrefs.Save(); EngineHost.Reset();
        SceneManager.sceneCountInBuildSettings = 2; SceneManager.LoadScene(scene); Time.timeScale = 0;
        var m = inScene ? G().AddComponent<SettingsManager>() : null; var s = SettingsManager.Instance;
        Assert.Same(m ?? GameObject.FindObjectOfType<SettingsManager>(), s); Assert.True(s);
        s.soundSlider = G().AddComponent<Slider>(); s.musicSlider = G().AddComponent<Slider>();
        s.SendMessage("LoadPlayerPrefs"); EngineHost.Frame();
        // The time scale is expected to be 1 in scene 0 and to stay 0 in scene 1.
        Assert.Equal((.25f, 1f, 1f - scene), (s.soundSlider.value, s.musicSlider.value, Time.timeScale));
    }

    [Fact]
    public void AdsAndBatchAtLoad()
    {
        // The ads list contains a null entry, which activation must skip while still switching on
        // both real ads.
        GameObject a = G(0, false), b = G(0, false), g = G(0, false); g.AddComponent<AdsActivator>().ads = new[] { a, null, b };
        var r = G().AddComponent<MeshRenderer>(); r.transform.SetParent(g.transform); g.AddComponent<AwakeBatch>();
        Assert.False(r.isPartOfStaticBatch || a.activeSelf);
        g.SetActive(true);
        // Activating the parent also statically batches the child renderer.
        Assert.True(a.activeSelf && b.activeSelf && r.isPartOfStaticBatch);
    }

    [Theory, InlineData(-20f, true), InlineData(-19.9f, false)]
    public void Fallen(float y, bool gone)
    {
        // An object at y -20 is destroyed within five seconds, while one at -19.9 remains.
        var g = G(0, false); g.AddComponent<PositionControl>(); g.SetActive(true);
        EngineHost.Run(.1f); g.transform.position = new Vector3(0, y, 0); EngineHost.Run(5);
        Assert.Equal(gone, !g);
    }

    [Fact]
    public void ArrayHelpers()
    {
        var a = new[] { "a", "b", "c" }; var seen = new HashSet<string>(); bool rep = false;
        for (int i = 0; i < 100; i++)
        {
            // RandomArray with true may repeat a value, and the test expects at least one repeat
            // in 100 draws. The default and false modes never repeat.
            seen.Add(a.RandomItem()); var r = a.RandomArray(2, true); rep |= r[0] == r[1];
            foreach (var p in new[] { a.RandomArray(2), a.RandomArray(2, false) }) Assert.NotEqual(p[0], p[1]);
            Assert.All(a.RandomArray(4), x => Assert.Contains(x, a));
        }
        Assert.True(seen.Count == 3 && rep);
        Assert.Null(new List<string>().RandomItem()); Assert.Equal("z", new List<string> { "z" }.RandomItem());
        // This Contains skips null entries, so searching for null returns false.
        Assert.True(new[] { null, "x" }.Contains("x") && !new string[] { null }.Contains(null));
        Assert.Equal(new[] { 1, 1 }, new[] { 1, 1, 1 }.RandomArray(2, false)); // no unused value left: repeats
        Assert.Contains(0, Enumerable.Range(0, 50).SelectMany(_ => new[] { 0, 1, 2 }.RandomArray(2))); // default(T) drawn too
        Transform p0 = G().transform, c1 = G().transform, c2 = G().transform; c1.SetParent(p0); c2.SetParent(p0);
        // Childs lists the direct children in the order they were attached.
        Assert.Equal(new[] { c1, c2 }, p0.Childs());
    }
}
