/*
 * Moves this transform after a target with damping and can keep it in front of walls. Each physics
 * step, WallClipPosition sphere-casts from wallClipStartPos toward the target and returns a point
 * short of any hit. FixedUpdate eases position and rotation toward that point. The distance ratio
 * along the rig sets both rotation and material transparency. UpdateMaterials collects the
 * renderers' materials that SetTransparency fades, and has to run again whenever
 * transparentRenderers changes.
 */
using System.Collections.Generic;
using UnityEngine;
using uEUtz8534643LCraV951uscf;

public class SmoothFollow : MonoBehaviour
{
    [SerializeField]
    public Transform target;

    [SerializeField]
    public float positionDamping;

    [SerializeField]
    public float rotationDamping;

    [Header("WallClip")]
    public bool useDamping = true;
    public bool useWallClip;
    public LayerMask wallClipMask;
    public float sphereCastRadius = 0.3f;
    public Transform wallClipStartPos;
    public Renderer[] transparentRenderers;
    public AnimationCurve transparencyByDistanceCurve;
    public List<Material> materials;

    void OnEnable()
    {
        UpdateMaterials();
    }

    void FixedUpdate()
    {
        if (!target)
        {
            Debug.LogError("There is no target!");
            return;
        }

        var tp = target.position;

        if (useWallClip)
        {
            // Requires wallClipStartPos to be set whenever useWallClip is on.
            tp = WallClipPosition();
        }

        if (useDamping)
        {
            // Time.deltaTime inside FixedUpdate is the fixed step. With 0.02 and positionDamping
            // 5, the camera closes 10% of the gap each step.
            tp = Vector3.Lerp(transform.position, tp, Time.deltaTime * positionDamping);
            transform.position = tp;

            float distanceRate;
            // Ratio of camera distance to full rig length: 0 at wallClipStartPos, 1 at the target
            // (and always 1 without a wallClipStartPos). It drives both transparency and rotation.
            distanceRate = wallClipStartPos ? (transform.position - wallClipStartPos.position).magnitude / (wallClipStartPos.position - target.position).magnitude : 1f;
            SetTransparency(transparencyByDistanceCurve.Evaluate(distanceRate));

            // The target rotation is blended from the start point's rotation to the target's by
            // the same ratio as position, then damped.
            var rot = wallClipStartPos ? Quaternion.Lerp(wallClipStartPos.rotation, target.rotation, distanceRate) : target.rotation;
            transform.rotation = Quaternion.Lerp(transform.rotation, rot, Time.deltaTime * rotationDamping);
        }
        else
        {
            transform.Set(target);
        }
    }

    Vector3 WallClipPosition()
    {
        RaycastHit hit;
        var dir = target.position - wallClipStartPos.position;
        // The ray starts one radius behind the start point, and its length grows by the same
        // amount. That way a wall right at the start point is still hit.
        var ray = new Ray(wallClipStartPos.position - dir.normalized * sphereCastRadius, dir);
        if (Physics.SphereCast(ray, sphereCastRadius, out hit, dir.magnitude + sphereCastRadius, wallClipMask, QueryTriggerInteraction.Ignore))
        {
            // Places the camera short of the hit point, six radii closer to the start but never behind
            // it. Example: hit.distance 2 with radius 0.3 puts it 0.2 along dir.
            return wallClipStartPos.position + dir.normalized * Mathf.Max(0f, hit.distance - sphereCastRadius * 6);
        }
        return target.position;
    }

    public void UpdateMaterials()
    {
        // Renderer.materials returns per-renderer material instances, so fading them does not
        // change shared assets.
        materials = new List<Material>();
        foreach (Renderer item in transparentRenderers)
            materials.AddRange(item.materials);
    }

    void SetTransparency(float transparency)
    {
        foreach (Material item in materials)
        {
            Color color = item.color;
            color.a = transparency;
            item.color = color;
        }
    }

}
