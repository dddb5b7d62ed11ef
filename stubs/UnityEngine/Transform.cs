// Part of a plain stand-in of Unity's engine: Transform, keeping local values and deriving world ones through the parents.
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    internal Transform parentT;
    internal readonly List<Transform> children = new();
    internal Transform() { }

    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = Vector3.one;

    public Transform parent { get => parentT; set => SetParent(value, true); }
    public void SetParent(Transform parent) => SetParent(parent, true);
    /// <summary>
    /// No check against parenting to itself or a descendant, unlike Unity, which refuses to form a
    /// cycle.
    /// </summary>
    public void SetParent(Transform parent, bool worldPositionStays)
    {
        if (parent is not null && parent.destroyed) parent = null;
        Vector3 pos = position, scale = lossyScale;
        Quaternion rot = rotation;
        parentT?.children.Remove(this);
        parentT = parent;
        parent?.children.Add(this);
        if (worldPositionStays)
        {
            position = pos;
            rotation = rot;
            localScale = parent is null ? scale : Div(scale, parent.lossyScale);
        }
        EngineHost.RefreshTree(gameObject);
    }

    public Vector3 position
    {
        get => parentT is null ? localPosition : parentT.TransformPoint(localPosition);
        set => localPosition = parentT is null ? value : parentT.InverseTransformPoint(value);
    }
    public Quaternion rotation
    {
        get => parentT is null ? localRotation : parentT.rotation * localRotation;
        set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
    }
    /// <summary>
    /// Multiplies per axis and ignores rotation between levels; Unity's lossy scale accounts for
    /// it.
    /// </summary>
    public Vector3 lossyScale => parentT is null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 up => rotation * Vector3.up;
    public Vector3 right => rotation * Vector3.right;
    public Transform root => parentT is null ? this : parentT.root;
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    public Vector3 TransformPoint(Vector3 p)
    {
        var v = localPosition + localRotation * Vector3.Scale(localScale, p);
        return parentT is null ? v : parentT.TransformPoint(v);
    }
    public Vector3 InverseTransformPoint(Vector3 p)
    {
        if (parentT is not null) p = parentT.InverseTransformPoint(p);
        return Div(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
    }

    public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
    public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
    public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
    public void LookAt(Vector3 worldPosition, Vector3 worldUp)
    {
        var d = worldPosition - position;
        if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
    }

    static float Div(float a, float b) => b == 0f ? 0f : a / b;
    static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));
}
