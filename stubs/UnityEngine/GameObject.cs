// Part of a plain stand-in of Unity's engine: GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool selfActive = true;
    /// <summary>
    /// Any int is stored here; Unity reports an error for a layer outside 0 to 31.
    /// </summary>
    public int layer { get; set; }
    /// <summary>
    /// Any string is accepted as a tag here; Unity reports an error for a tag not defined in its
    /// tag list.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    public Transform transform { get; }
    public GameObject gameObject => this;

    public GameObject() : this("New Game Object") { }
    public GameObject(string name) : this(name, false) { }
    public GameObject(string name, params Type[] components) : this(name, false)
    {
        foreach (var t in components) AddComponent(t);
    }
    internal GameObject(string name, bool _)
    {
        this.name = name;
        transform = new Transform();
        Attach(transform);
        EngineHost.objects.Add(this);
    }

    internal void Attach(Component c)
    {
        c.gameObject = this;
        components.Add(c);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type componentType)
    {
        var c = (Component)Activator.CreateInstance(componentType, true);
        if (c is MonoBehaviour) InitSerialized(c);
        Attach(c);
        c.Refresh();
        return c;
    }

    public T GetComponent<T>()
    {
        foreach (var c in components) if (c is T t) return t;
        return default;
    }
    public Component GetComponent(Type type)
    {
        foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
        return null;
    }

    public T GetComponentInChildren<T>(bool includeInactive = false)
    {
        if (includeInactive || activeInHierarchy)
        {
            var c = GetComponent<T>();
            if (c != null) return c;
        }
        foreach (var ch in transform.children)
        {
            var r = ch.gameObject.GetComponentInChildren<T>(includeInactive);
            if (r != null) return r;
        }
        return default;
    }

    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var list = new List<T>();
        Collect(list, includeInactive);
        return list.ToArray();
    }
    void Collect<T>(List<T> list, bool includeInactive)
    {
        if (includeInactive || activeInHierarchy)
            foreach (var c in components) if (c is T t) list.Add(t);
        foreach (var ch in transform.children) ch.gameObject.Collect(list, includeInactive);
    }

    public T GetComponentInParent<T>(bool includeInactive = false)
    {
        for (var t = transform; !(t is null); t = t.parentT)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
            var c = t.gameObject.GetComponent<T>();
            if (c != null) return c;
        }
        return default;
    }

    public void SetActive(bool value)
    {
        if (selfActive == value) return;
        selfActive = value;
        EngineHost.RefreshTree(this);
    }
    public bool activeSelf => selfActive;
    public bool activeInHierarchy => selfActive && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);
    public bool CompareTag(string tag) => this.tag == tag;

    public void BroadcastMessage(string methodName)
    {
        if (!Send(methodName, true)) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
    }
    public void SendMessage(string methodName)
    {
        if (!Send(methodName, false)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }
    bool Send(string m, bool deep)
    {
        bool got = false;
        if (deep && !activeInHierarchy) return false;
        foreach (var c in components.ToArray()) if (!c.destroyed) got |= EngineHost.Call(c, m);
        if (deep) foreach (var ch in transform.children.ToArray()) got |= ch.gameObject.Send(m, true);
        return got;
    }
}
