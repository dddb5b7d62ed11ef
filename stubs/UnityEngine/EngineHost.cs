// Part of a plain stand-in of Unity's engine. EngineHost is the one non-Unity piece: the host steps frames and clears the world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class EngineHost
{
    public static float frameTime = 0.02f;
    public static readonly List<Exception> errors = new();
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<(Object obj, double at)> destroyQueue = new();
    internal static readonly List<Coroutine> routines = new();
    static readonly Dictionary<(Type, string, int), MethodInfo> methods = new();
    static int phase;

    public static void Run(float seconds)
    {
        for (double t = 0; t + 1e-6 < seconds; t += frameTime) Frame();
    }

    /// <summary>
    /// Every frame lasts exactly frameTime here, scaled by timeScale for deltaTime, while Unity's
    /// frames last as long as real time takes.
    /// </summary>
    public static void Frame()
    {
        Time.frameCount++;
        Time.unscaledDeltaTime = frameTime;
        Time.deltaTime = frameTime * Time.timeScale;
        Time.now += Time.deltaTime;
        Time.unscaledNow += frameTime;
        foreach (var b in Behaviours())
            if (b.hostOn && !b.hostStarted && !b.destroyed) { b.hostStarted = true; Call(b, "Start"); }
        float dt = Time.fixedDeltaTime;
        while (dt > 0f && Time.fixedNow + dt <= Time.now + 1e-6)
        {
            Time.fixedNow += dt;
            Time.inFixed = true;
            Time.deltaTime = dt;
            foreach (var b in Behaviours()) if (Live(b)) Call(b, "FixedUpdate");
            Physics.Step(dt);
            Time.inFixed = false;
            Time.deltaTime = frameTime * Time.timeScale;
        }
        foreach (var b in Behaviours()) if (Live(b)) Call(b, "Update");
        RunRoutines(false);
        foreach (var b in Behaviours()) if (Live(b)) Call(b, "LateUpdate");
        // Nothing is rendered, so WaitForEndOfFrame resumes right after LateUpdate rather than
        // after rendering as in Unity.
        RunRoutines(true);
        var due = destroyQueue.FindAll(d => d.at <= Time.now + 1e-6);
        destroyQueue.RemoveAll(d => d.at <= Time.now + 1e-6);
        foreach (var d in due) Kill(d.obj);
    }

    public static void Reset()
    {
        foreach (var g in objects)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
        }
        objects.Clear();
        destroyQueue.Clear();
        routines.Clear();
        errors.Clear();
        Physics.pairs.Clear();
        Physics.queriesHitTriggers = true;
        Time.now = Time.unscaledNow = Time.fixedNow = 0;
        Time.deltaTime = Time.unscaledDeltaTime = 0f;
        Time.frameCount = 0;
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;
        PlayerPrefs.data = null;
        SceneManager.active = 0;
    }

    static bool Live(MonoBehaviour b) => b.hostOn && b.hostStarted && !b.destroyed;

    internal static List<MonoBehaviour> Behaviours()
    {
        var list = new List<MonoBehaviour>();
        foreach (var g in objects.ToArray())
            foreach (var c in g.components) if (c is MonoBehaviour b) list.Add(b);
        return list;
    }

    internal static void RefreshTree(GameObject g)
    {
        foreach (var c in g.components.ToArray()) c.Refresh();
        foreach (var ch in g.transform.children.ToArray()) RefreshTree(ch.gameObject);
    }

    internal static bool Call(Component c, string name, params object[] args)
    {
        if (!(c is MonoBehaviour)) return false;
        var key = (c.GetType(), name, args.Length);
        if (!methods.TryGetValue(key, out var m))
        {
            for (var t = key.Item1; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    x => x.Name == name && x.GetParameters().Length == args.Length);
            methods[key] = m;
        }
        if (m == null) return false;
        try
        {
            if (m.Invoke(c, args) is IEnumerator e) StartCoroutine((MonoBehaviour)c, e);
        }
        catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
        return true;
    }

    static void Kill(Object o)
    {
        if (o is Transform || o.destroyed) return;
        if (o is GameObject g)
        {
            foreach (var c in g.components.ToArray()) Kill(c);
            foreach (var ch in g.transform.children.ToArray()) Kill(ch.gameObject);
            g.transform.parentT?.children.Remove(g.transform);
            objects.Remove(g);
            g.transform.destroyed = true;
        }
        else if (o is Component c)
        {
            if (c.hostOn) { c.hostOn = false; Call(c, "OnDisable"); }
            if (c.hostAwake) Call(c, "OnDestroy");
            if (c is MonoBehaviour b) StopCoroutines(b);
            if (!c.gameObject.destroyed) c.gameObject.components.Remove(c);
        }
        o.destroyed = true;
    }

    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine == null) throw new NullReferenceException("routine is null");
        if (!owner.gameObject.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
            return null;
        }
        var c = new Coroutine { owner = owner, routine = routine };
        routines.Add(c);
        Step(c);
        return c;
    }

    internal static void StopCoroutines(MonoBehaviour owner)
    {
        foreach (var c in routines) if (ReferenceEquals(c.owner, owner)) c.done = true;
    }

    static void Step(Coroutine c)
    {
        bool more;
        try { more = c.routine.MoveNext(); }
        catch (Exception e) { Debug.LogException(e); more = false; }
        if (!more)
        {
            c.done = true;
            foreach (var w in routines.ToArray()) if (w.kind == 3 && w.child == c && !w.done) Step(w);
        }
        if (c.done) return;
        object y = c.routine.Current;
        c.frame = Time.frameCount;
        c.phase = phase;
        c.child = null;
        switch (y)
        {
            case WaitForSeconds w: c.kind = 1; c.until = Time.now + w.seconds; break;
            case WaitForEndOfFrame _: c.kind = 2; break;
            case Coroutine k: c.kind = 3; c.child = k; break;
            case IEnumerator e: c.kind = 3; c.child = StartCoroutine(c.owner, e); break;
            default: c.kind = 0; break;
        }
    }

    static void RunRoutines(bool endOfFrame)
    {
        phase++;
        foreach (var c in routines.ToArray())
        {
            if (c.done) continue;
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
            bool ready = endOfFrame ? c.kind == 2 && c.phase < phase
                : c.kind == 0 ? c.frame < Time.frameCount
                : c.kind == 1 ? c.frame < Time.frameCount && Time.now + 1e-6 >= c.until
                : c.kind == 3 && (c.child == null || c.child.done);
            if (ready) Step(c);
        }
        routines.RemoveAll(c => c.done);
    }
}

public static class Time
{
    internal static double now, unscaledNow, fixedNow;
    internal static bool inFixed;
    public static float time => (float)(inFixed ? fixedNow : now);
    public static float fixedTime => (float)fixedNow;
    public static float unscaledTime => (float)unscaledNow;
    public static float deltaTime { get; internal set; }
    public static float unscaledDeltaTime { get; internal set; }
    public static float fixedDeltaTime { get; set; } = 0.02f;
    public static float timeScale { get; set; } = 1f;
    public static int frameCount { get; internal set; }
}
