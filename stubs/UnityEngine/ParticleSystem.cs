// Part of a plain stand-in of Unity's engine.
namespace UnityEngine
{
    public enum ParticleSystemCurveMode { Constant, Curve, TwoCurves, TwoConstants }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public Vector3 shapeScale = Vector3.one;
        public float shapeRadius = 1f;
        /// <summary>
        /// In Unity, ParticleSystem.startSpeed, startSize and startLifetime are obsolete float
        /// properties; here they are MinMaxCurve fields that MainModule reads and writes.
        /// </summary>
        public MinMaxCurve startSpeed = 5f, startSize = 1f, startLifetime = 5f;

        public ShapeModule shape => new ShapeModule(this);
        public MainModule main => new MainModule(this);
        public void Play() => Play(true);
        public void Play(bool withChildren) => Set(true, withChildren);
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => Set(false, withChildren);
        /// <summary>
        /// Only the isPlaying flags change; unlike Unity, no particles are emitted, simulated or
        /// cleared.
        /// </summary>
        void Set(bool on, bool withChildren)
        {
            isPlaying = on;
            if (withChildren && gameObject != null)
                foreach (var p in GetComponentsInChildren<ParticleSystem>()) p.isPlaying = on;
        }

        public struct ShapeModule
        {
            readonly ParticleSystem s;
            internal ShapeModule(ParticleSystem s) { this.s = s; }
            public Vector3 scale { get => s.shapeScale; set => s.shapeScale = value; }
            public float radius { get => s.shapeRadius; set => s.shapeRadius = value; }
        }

        public struct MainModule
        {
            readonly ParticleSystem s;
            internal MainModule(ParticleSystem s) { this.s = s; }
            public MinMaxCurve startSpeed { get => s.startSpeed; set => s.startSpeed = value; }
            public MinMaxCurve startSize { get => s.startSize; set => s.startSize = value; }
            public MinMaxCurve startLifetime { get => s.startLifetime; set => s.startLifetime = value; }
        }

        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constantMin, constantMax, curveMultiplier;
            public AnimationCurve curve;
            public float constant { get => constantMax; set => constantMax = value; }
            public MinMaxCurve(float constant) : this() { constantMax = constant; }
            public MinMaxCurve(float min, float max) : this() { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; }
            public MinMaxCurve(float multiplier, AnimationCurve curve) : this() { mode = ParticleSystemCurveMode.Curve; curveMultiplier = multiplier; this.curve = curve; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
    }
}
