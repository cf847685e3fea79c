// Stand-in for UnityEngine.ParticleSystem: play state and module settings kept as set; no particles are simulated.
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        float playedAt = -1f;
        bool paused;
        internal float duration = 5f, simulationSpeed = 1f;
        internal bool loop = true, emissionEnabled = true, shapeEnabled = true;
        internal MinMaxCurve startSize = 1f, rateOverTime = 10f;
        internal MinMaxCurve startSizeY = 1f, startSizeZ = 1f;
        internal bool startSize3D;
        internal int maxParticles = 1000;
        internal float radius = 1f;

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ShapeModule shape => new ShapeModule(this);
        public bool isPlaying => playedAt >= 0f && !paused && (loop || time < duration);
        public float time { get => playedAt < 0f ? 0f : (Time.time - playedAt) * simulationSpeed; set => playedAt = Time.time - value; }

        ParticleSystem[] Children(bool withChildren)
            => withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        public void Play() => Play(true);
        /// <summary>
        /// Play always restarts time from zero, even after Pause; Unity resumes a paused system
        /// where it stopped. Time also keeps running while paused here.
        /// </summary>
        public void Play(bool withChildren) { foreach (ParticleSystem p in Children(withChildren)) { p.playedAt = Time.time; p.paused = false; } }
        /// <summary>
        /// stopBehavior is ignored; in Unity StopEmittingAndClear also removes the live particles.
        /// </summary>
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { foreach (ParticleSystem p in Children(withChildren)) { p.playedAt = -1f; p.paused = false; } }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { foreach (ParticleSystem p in Children(withChildren)) p.paused = true; }
        /// <summary>
        /// Does nothing here; Unity removes all live particles.
        /// </summary>
        public void Clear() { }
        public void Clear(bool withChildren) { }

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public bool loop { get => ps.loop; set => ps.loop = value; }
            public bool startSize3D { get => ps.startSize3D; set => ps.startSize3D = value; }
            public MinMaxCurve startSizeX { get => ps.startSize; set => ps.startSize = value; }
            public MinMaxCurve startSizeY { get => ps.startSizeY; set => ps.startSizeY = value; }
            public MinMaxCurve startSizeZ { get => ps.startSizeZ; set => ps.startSizeZ = value; }
            public int maxParticles { get => ps.maxParticles; set => ps.maxParticles = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.emissionEnabled; set => ps.emissionEnabled = value; }
            public MinMaxCurve rateOverTime { get => ps.rateOverTime; set => ps.rateOverTime = value; }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem ps;
            internal ShapeModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.shapeEnabled; set => ps.shapeEnabled = value; }
            public float radius { get => ps.radius; set => ps.radius = value; }
        }

        public struct Burst
        {
            public Burst(float time, short count) { this.time = time; this.count = count; }
            public float time { get; set; }
            public MinMaxCurve count { get; set; }
        }

        [Serializable]
        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant) { this.constant = constant; constantMin = constantMax = constant; mode = ParticleSystemCurveMode.Constant; curveMultiplier = 1f; curve = null; }
            public MinMaxCurve(float min, float max) { constant = max; constantMin = min; constantMax = max; mode = ParticleSystemCurveMode.TwoConstants; curveMultiplier = 1f; curve = null; }
            public MinMaxCurve(float multiplier, AnimationCurve curve) { constant = multiplier; constantMin = constantMax = multiplier; mode = ParticleSystemCurveMode.Curve; curveMultiplier = multiplier; this.curve = curve; }
            public ParticleSystemCurveMode mode { get; set; }
            public float constant { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
            public float curveMultiplier { get; set; }
            public AnimationCurve curve { get; set; }
            public float Evaluate(float time) => mode == ParticleSystemCurveMode.Curve && curve != null ? curve.Evaluate(time) * curveMultiplier : constant;
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        [Serializable]
        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color) { this.color = color; colorMin = colorMax = color; gradient = null; mode = ParticleSystemGradientMode.Color; }
            public MinMaxGradient(Color min, Color max) { color = max; colorMin = min; colorMax = max; gradient = null; mode = ParticleSystemGradientMode.TwoColors; }
            public MinMaxGradient(Gradient gradient) { color = Color.white; colorMin = colorMax = color; this.gradient = gradient; mode = ParticleSystemGradientMode.Gradient; }
            public ParticleSystemGradientMode mode { get; set; }
            public Color color { get; set; }
            public Color colorMin { get; set; }
            public Color colorMax { get; set; }
            public Gradient gradient { get; set; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }
}
