// Part of a plain stand-in of Unity's engine: axis-aligned box colliders, rigidbodies, ray and sphere casts, triggers.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

public struct LayerMask
{
    int mask;
    /// <summary>
    /// Only these built-in names resolve, so NameToLayer gives -1 and GetMask skips any other name,
    /// while Unity also resolves layers named in the project settings.
    /// </summary>
    static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
    public int value { get => mask; set => mask = value; }
    public static implicit operator int(LayerMask m) => m.mask;
    public static implicit operator LayerMask(int v) => new LayerMask { mask = v };
    public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);
    public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
    public static int GetMask(params string[] layerNames)
    {
        int m = 0;
        foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
        return m;
    }
}

public struct Bounds
{
    public Vector3 center, extents;
    public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
    public Vector3 size { get => extents * 2f; set => extents = value * 0.5f; }
    public Vector3 min => center - extents;
    public Vector3 max => center + extents;
    internal bool Overlaps(Bounds b) => Math.Abs(b.center.x - center.x) < b.extents.x + extents.x
        && Math.Abs(b.center.y - center.y) < b.extents.y + extents.y && Math.Abs(b.center.z - center.z) < b.extents.z + extents.z;
}

public struct Ray
{
    Vector3 o, d;
    public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
    public Vector3 origin { get => o; set => o = value; }
    public Vector3 direction { get => d; set => d = value.normalized; }
    public Vector3 GetPoint(float distance) => o + d * distance;
}

public struct RaycastHit
{
    public Vector3 point { get; set; }
    public Vector3 normal { get; set; }
    public float distance { get; set; }
    public Collider collider { get; internal set; }
    public Transform transform => collider ? collider.transform : null;
    public Rigidbody rigidbody => collider ? collider.attachedRigidbody : null;
}

public class Collider : Component
{
    public bool isTrigger;
    public bool enabled = true;
    public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>(true);
}

public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = Vector3.one;
    /// <summary>
    /// Rotation is ignored, so a turned box keeps its unrotated extents, while Unity's bounds
    /// enclose the rotated box.
    /// </summary>
    public override Bounds bounds
    {
        get
        {
            var s = transform.lossyScale;
            var z = Vector3.Scale(size, s);
            return new Bounds(transform.position + Vector3.Scale(center, s), new Vector3(Math.Abs(z.x), Math.Abs(z.y), Math.Abs(z.z)));
        }
    }
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool isKinematic;
    public bool useGravity = true;
    public float mass = 1f;
    /// <summary>
    /// Velocity changes at once, while Unity applies the force during the next physics step.
    /// </summary>
    public void AddForce(Vector3 force) => velocity += force * (Time.fixedDeltaTime / mass);
}

public static class Physics
{
    public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = -5, AllLayers = -1;
    public static bool queriesHitTriggers = true;
    internal static Dictionary<(int, int), (Collider a, Collider b)> pairs = new();

    const float Inf = float.PositiveInfinity;
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = 0)
        => Cast(ray, 0f, out hitInfo, maxDistance, layerMask, q);
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = 0)
        => Cast(new Ray(origin, direction), 0f, out hitInfo, maxDistance, layerMask, q);
    public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Inf, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = 0)
        => Cast(ray, radius, out hitInfo, maxDistance, layerMask, q);

    static List<Collider> Colliders()
    {
        var list = new List<Collider>();
        foreach (var g in EngineHost.objects)
            if (g.activeInHierarchy)
                foreach (var c in g.components) if (c is Collider k && k.enabled && !k.destroyed) list.Add(k);
        return list;
    }

    static bool Cast(Ray ray, float radius, out RaycastHit hit, float maxDistance, int mask, QueryTriggerInteraction q)
    {
        hit = default;
        bool triggers = q == QueryTriggerInteraction.Collide || q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers;
        Vector3 o = ray.origin, d = ray.direction;
        float[] O = { o.x, o.y, o.z }, D = { d.x, d.y, d.z };
        foreach (var c in Colliders())
        {
            if (c.isTrigger && !triggers || (mask & (1 << c.gameObject.layer)) == 0) continue;
            var b = c.bounds;
            Vector3 mn = b.min - Vector3.one * radius, mx = b.max + Vector3.one * radius;
            float[] lo = { mn.x, mn.y, mn.z }, hi = { mx.x, mx.y, mx.z };
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                float di = Math.Abs(D[i]) < 1e-9f ? 1e-9f : D[i], t1 = (lo[i] - O[i]) / di, t2 = (hi[i] - O[i]) / di;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > enter) { enter = t1; axis = i; }
                exit = Math.Min(exit, t2);
            }
            if (enter > exit || enter < 0f || enter > maxDistance || hit.collider is not null && enter >= hit.distance) continue;
            var n = new Vector3(axis == 0 ? -Math.Sign(d.x) : 0, axis == 1 ? -Math.Sign(d.y) : 0, axis == 2 ? -Math.Sign(d.z) : 0);
            var p = ray.GetPoint(enter) - n * radius;
            Vector3 bmn = b.min, bmx = b.max;
            p = new Vector3(Math.Clamp(p.x, bmn.x, bmx.x), Math.Clamp(p.y, bmn.y, bmx.y), Math.Clamp(p.z, bmn.z, bmx.z));
            hit = new RaycastHit { point = p, normal = n, distance = enter, collider = c };
        }
        return hit.collider is not null;
    }

    /// <summary>
    /// Bodies only move by their velocity, with no gravity, drag or collision response. Only
    /// trigger Enter and Exit messages are sent: there is no OnTriggerStay, and unlike Unity
    /// neither side needs a Rigidbody.
    /// </summary>
    internal static void Step(float dt)
    {
        foreach (var g in EngineHost.objects.ToArray())
            if (g.activeInHierarchy)
                foreach (var c in g.components)
                    if (c is Rigidbody r && !r.isKinematic && !r.destroyed) r.transform.position += r.velocity * dt;
        var cs = Colliders();
        var now = new Dictionary<(int, int), (Collider, Collider)>();
        for (int i = 0; i < cs.Count; i++)
            for (int j = i + 1; j < cs.Count; j++)
            {
                Collider a = cs[i], b = cs[j];
                if (!a.isTrigger && !b.isTrigger || ReferenceEquals(a.gameObject, b.gameObject)) continue;
                var ra = a.attachedRigidbody;
                if (ra is not null && ReferenceEquals(ra, b.attachedRigidbody) || !a.bounds.Overlaps(b.bounds)) continue;
                if (a.GetInstanceID() > b.GetInstanceID()) (a, b) = (b, a);
                now[(a.GetInstanceID(), b.GetInstanceID())] = (a, b);
            }
        var old = pairs;
        pairs = now;
        foreach (var kv in old) if (!now.ContainsKey(kv.Key)) Send(kv.Value.a, kv.Value.b, "OnTriggerExit");
        foreach (var kv in now) if (!old.ContainsKey(kv.Key)) Send(kv.Value.Item1, kv.Value.Item2, "OnTriggerEnter");
    }

    static void Send(Collider a, Collider b, string message)
    {
        Deliver(a, b, message);
        Deliver(b, a, message);
    }

    static void Deliver(Collider self, Collider other, string message)
    {
        if (self.destroyed || !self.gameObject.activeInHierarchy) return;
        foreach (var c in self.gameObject.components.ToArray()) if (!c.destroyed) EngineHost.Call(c, message, other);
    }
}
