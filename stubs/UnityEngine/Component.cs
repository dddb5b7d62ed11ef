// Part of a plain stand-in of Unity's engine: Component, Behaviour, MonoBehaviour and the lifecycle state.
using System;
using System.Collections;

namespace UnityEngine;

public class Component : Object
{
    internal bool hostAwake, hostStarted, hostOn;
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject?.name; set => gameObject.name = value; }
    public string tag { get => gameObject.tag; set => gameObject.tag = value; }
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public Component GetComponent(Type type) => gameObject.GetComponent(type);
    public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>(bool includeInactive = false) => gameObject.GetComponentInParent<T>(includeInactive);
    public void BroadcastMessage(string methodName) => gameObject.BroadcastMessage(methodName);
    public void SendMessage(string methodName) => gameObject.SendMessage(methodName);

    internal virtual bool IsEnabled => true;

    internal void Refresh()
    {
        if (destroyed || gameObject is null) return;
        if (!hostAwake && gameObject.activeInHierarchy)
        {
            hostAwake = true;
            EngineHost.Call(this, "Awake");
        }
        bool want = !destroyed && gameObject.activeInHierarchy && IsEnabled;
        if (want != hostOn)
        {
            hostOn = want;
            EngineHost.Call(this, want ? "OnEnable" : "OnDisable");
        }
        if (!gameObject.activeInHierarchy && this is MonoBehaviour mb) EngineHost.StopCoroutines(mb);
    }
}

public class Behaviour : Component
{
    bool enabledFlag = true;
    public bool enabled
    {
        get => enabledFlag;
        set { if (enabledFlag != value) { enabledFlag = value; Refresh(); } }
    }
    public bool isActiveAndEnabled => hostOn;
    internal override bool IsEnabled => enabledFlag;
}

public class MonoBehaviour : Behaviour
{
    public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
    /// <summary>
    /// Only a Coroutine handle is taken here; Unity also accepts an IEnumerator or a method name.
    /// </summary>
    public void StopCoroutine(Coroutine routine)
    {
        if (routine != null && ReferenceEquals(routine.owner, this)) routine.done = true;
    }
    public void StopAllCoroutines() => EngineHost.StopCoroutines(this);
}
