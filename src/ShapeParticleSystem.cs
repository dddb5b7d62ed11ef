/*
 * Rescales a ParticleSystem's shape and start values whenever an AgeAbility reports a new
 * multiplier. Awake caches the particle modules and puts the limits in order. OnEnable and
 * OnDisable add and remove ChangeScale from the ability's SetAgeAction event. The multiplier is
 * clamped to MinValue–MaxValue before use. Values are scaled in place by the ratio to the last
 * applied multiplier. That way repeated calls do not compound beyond the target scale.
 */
using UnityEngine;
using UnityEngine.Events;

public enum ChangeParticleEnum
{ All, Main, Shape }

/// <summary>
/// mode selects the scaled values: Shape covers scale and radius, Main covers start speed, size and
/// lifetime, and All covers both.
/// </summary>
public class ShapeParticleSystem : MonoBehaviour
{
    public ChangeParticleEnum mode = ChangeParticleEnum.All;
    public AgeAbility ageAbility;

    private ParticleSystem particle;
    private ParticleSystem.ShapeModule particleShape;
    private ParticleSystem.MainModule particleMain;
    /// <summary>
    /// Last clamped multiplier applied. It starts at 1, so the authored values count as scale 1. It
    /// stays at or above MinValue, which keeps the ratio's divisor above zero for positive limits.
    /// </summary>
    private float currentMultiplier = 1;

    [Header("Min and max value for multiplier:")]
    [Range(0.1f, 2f)] public float MinValue = 0.1f;
    [Range(0.1f, 2f)] public float MaxValue = 1f;

    void Awake()
    {
        particle = GetComponent<ParticleSystem>();

        if (particle != null)
        {
            // These module structs act as handles to the live system, so setting their properties
            // changes the particles directly.
            particleShape = particle.shape;
            particleMain = particle.main;
        }

        // Swapping the limits keeps Mathf.Clamp meaningful if the inspector values were entered in
        // reverse. For example, Min 1.5 and Max 0.5 become 0.5 and 1.5.
        if (MinValue > MaxValue)
        {
            float x = MinValue;
            MinValue = MaxValue;
            MaxValue = x;
        }
    }

    void OnEnable()
    {
        // Nothing subscribes when either reference is missing, so ChangeScale never runs without a
        // particle system.
        if (ageAbility != null && particle != null)
        {
            ageAbility.SetAgeAction += ChangeScale;
        }
    }

    void OnDisable()
    {
        if (ageAbility != null)
        {
            ageAbility.SetAgeAction -= ChangeScale;
        }
    }

    void ChangeScale(float multiplier)
    {
        // Example: with limits 0.1–1, a multiplier of 3 is applied as 1.
        multiplier = Mathf.Clamp(multiplier, MinValue, MaxValue);

        if (particle != null)
        {
            // Applies only the change since the last call, because the module values already
            // include the earlier scaling. Example: going from 0.5 to 1.0 gives ratio = 2, which
            // doubles the current size rather than the authored size.
            var ratio = multiplier / currentMultiplier;

            #region Shape Module
            if (mode == ChangeParticleEnum.All || mode == ChangeParticleEnum.Shape)
            {
                particleShape.scale *= ratio;
                particleShape.radius *= ratio;
            }
            #endregion

            #region Main Module
            if (mode == ChangeParticleEnum.All || mode == ChangeParticleEnum.Main)
            {
                var startSpeed = particleMain.startSpeed;

                // Each curve mode keeps its values in a different field, so the one in use is
                // scaled. For curves, only the overall multiplier changes, not the curve's shape.
                switch (startSpeed.mode)
                {
                    case ParticleSystemCurveMode.Constant:
                        startSpeed.constant *= ratio;
                        break;

                    case ParticleSystemCurveMode.TwoConstants:
                        startSpeed.constantMin *= ratio;
                        startSpeed.constantMax *= ratio;
                        break;

                    case ParticleSystemCurveMode.Curve:
                    case ParticleSystemCurveMode.TwoCurves:
                        startSpeed.curveMultiplier *= ratio;
                        break;
                }

                // The curve is a copy, so it must be assigned back for the change to take effect.
                // The same holds for size and lifetime below.
                particleMain.startSpeed = startSpeed;

                var startSize = particleMain.startSize;

                switch (startSize.mode)
                {
                    case ParticleSystemCurveMode.Constant:
                        startSize.constant *= ratio;
                        break;

                    case ParticleSystemCurveMode.TwoConstants:
                        startSize.constantMin *= ratio;
                        startSize.constantMax *= ratio;
                        break;

                    case ParticleSystemCurveMode.Curve:
                    case ParticleSystemCurveMode.TwoCurves:
                        startSize.curveMultiplier *= ratio;
                        break;
                }

                particleMain.startSize = startSize;

                var startLifetime = particleMain.startLifetime;

                switch (startLifetime.mode)
                {
                    case ParticleSystemCurveMode.Constant:
                        startLifetime.constant *= ratio;
                        break;

                    case ParticleSystemCurveMode.TwoConstants:
                        startLifetime.constantMin *= ratio;
                        startLifetime.constantMax *= ratio;
                        break;

                    case ParticleSystemCurveMode.Curve:
                    case ParticleSystemCurveMode.TwoCurves:
                        startLifetime.curveMultiplier *= ratio;
                        break;
                }

                particleMain.startLifetime = startLifetime;
            }
            #endregion

            // Recorded only when a system exists, so the next ratio is measured from what was
            // actually applied.
            currentMultiplier = multiplier;
        }
    }
}
