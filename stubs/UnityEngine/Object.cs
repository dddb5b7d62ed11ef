// Part of a plain stand-in of Unity's engine: Object, with Destroy, Instantiate and FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

public class Object
{
    static int nextId;
    int id = ++nextId;
    string objName = "";
    internal bool destroyed;

    public virtual string name { get => objName; set => objName = value; }
    public int GetInstanceID() => id;
    public override string ToString() => name + " (" + GetType().FullName + ")";

    static bool Dead(Object o) => o is null || o.destroyed;
    public static implicit operator bool(Object o) => !Dead(o);
    public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object o) => o is Object b ? this == b : o == null && Dead(this);
    public override int GetHashCode() => id;

    public static void Destroy(Object obj, float t = 0f)
    {
        if (obj) EngineHost.destroyQueue.Add((obj, Time.now + t));
    }

    public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, false, default, default);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, true, position, rotation);
    public static Object Instantiate(Object original) => Clone(original, false, default, default);
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, true, position, rotation);

    public static T FindObjectOfType<T>() where T : Object
    {
        foreach (var g in EngineHost.objects.ToArray())
        {
            if (g.destroyed || !g.activeInHierarchy) continue;
            if (g is T t) return t;
            foreach (var c in g.components) if (c is T r && !c.destroyed) return r;
        }
        return null;
    }

    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    static readonly Dictionary<Type, bool> refStructs = new();

    static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
    {
        if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        var src = original is GameObject g ? g : (original as Component)?.gameObject;
        if (src is null)
        {
            // The copy here is shallow, so arrays, lists and other referenced objects stay shared
            // with the original, while Unity copies them through its serializer.
            var o = (Object)original.MemberwiseClone();
            o.id = ++nextId;
            o.name += "(Clone)";
            return o;
        }
        var root = CopyTree(src, map);
        foreach (var kv in new List<KeyValuePair<object, object>>(map))
            if (kv.Key is Component c && !(c is Transform))
            {
                CopyFields(c, kv.Value, typeof(Component), map);
                if (c is MonoBehaviour) InitSerialized(kv.Value);
            }
        var t = root.transform;
        t.localPosition = place ? position : src.transform.position;
        t.localRotation = place ? rotation : src.transform.rotation;
        // Unity gives the copy the source's own active state, so an inactive source yields an
        // inactive copy, unlike here.
        root.name = src.name + "(Clone)";
        // A prefab is kept inactive in a scene built in code; its copy wakes.
        root.selfActive = true;
        EngineHost.RefreshTree(root);
        return (Object)map[original];
    }

    static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
    {
        var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
        go.selfActive = src.activeSelf;
        Transform s = src.transform, t = go.transform;
        map[src] = go;
        map[s] = t;
        t.localPosition = s.localPosition;
        t.localRotation = s.localRotation;
        t.localScale = s.localScale;
        foreach (var c in src.components)
        {
            if (c is Transform) continue;
            var n = (Component)Activator.CreateInstance(c.GetType(), true);
            go.Attach(n);
            map[c] = n;
        }
        foreach (var ch in s.children)
        {
            var cc = CopyTree(ch.gameObject, map).transform;
            cc.parentT = t;
            t.children.Add(cc);
        }
        return go;
    }

    /// <summary>
    /// Every instance field is copied here, private ones without SerializeField included, while
    /// Unity copies only serialized fields and leaves the rest at their initial values.
    /// </summary>
    static void CopyFields(object src, object dst, Type stop, Dictionary<object, object> map)
    {
        for (var t = src.GetType(); t != null && t != stop; t = t.BaseType)
            foreach (var f in t.GetFields(All))
                if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    f.SetValue(dst, CloneValue(f.GetValue(src), map));
    }

    static object CloneValue(object v, Dictionary<object, object> map)
    {
        if (v == null) return null;
        if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
        if (v is Coroutine) return null;
        var t = v.GetType();
        if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate || v is YieldInstruction) return v;
        if (map.TryGetValue(v, out var done)) return done;
        if (v is Array a)
        {
            var na = (Array)a.Clone();
            map[v] = na;
            if (a.Rank == 1) for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map), i);
            return na;
        }
        if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
        {
            var n = Activator.CreateInstance(t);
            map[v] = n;
            if (v is IDictionary d) foreach (DictionaryEntry e in d) ((IDictionary)n)[CloneValue(e.Key, map)] = CloneValue(e.Value, map);
            else foreach (var e in (IList)v) ((IList)n).Add(CloneValue(e, map));
            return n;
        }
        if (t.IsValueType)
        {
            if (!HasRefs(t)) return v;
            var c = RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, c, null, map);
            return c;
        }
        if (t.Assembly == typeof(Object).Assembly || t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false))
        {
            var c = t.GetConstructor(All & ~BindingFlags.DeclaredOnly, Type.EmptyTypes) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            map[v] = c;
            CopyFields(v, c, null, map);
            return c;
        }
        return v;
    }

    // Like Unity's serializer: null serialized strings, arrays, lists and [Serializable] classes of a script get empty values.
    internal static void InitSerialized(object o, int depth = 0)
    {
        for (var t = o.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            foreach (var f in t.GetFields(All))
            {
                if (f.IsInitOnly || f.GetValue(o) != null || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false) || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                var ft = f.FieldType;
                object v = ft == typeof(string) ? "" : ft.IsSZArray ? Array.CreateInstance(ft.GetElementType(), 0) : ft == typeof(AnimationCurve) ? new AnimationCurve()
                    : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? Activator.CreateInstance(ft)
                    : depth < 7 && ft.Assembly != typeof(object).Assembly && ft.IsDefined(typeof(SerializableAttribute), false) && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(ft) : null;
                if (v == null) continue;
                f.SetValue(o, v);
                if (!ft.IsArray && ft != typeof(string) && !(v is IList)) InitSerialized(v, depth + 1);
            }
    }

    static bool HasRefs(Type t)
    {
        if (refStructs.TryGetValue(t, out var r)) return r;
        refStructs[t] = false;
        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum && (!f.FieldType.IsValueType || HasRefs(f.FieldType))) r = true;
        return refStructs[t] = r;
    }
}
