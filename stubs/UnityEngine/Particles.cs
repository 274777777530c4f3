// Stand-in for the Unity engine (UnityEngine.ParticleSystem): holds its settings and its playing
// state on the stand-in's clock (a non-looping system stops after its duration); no particles are
// simulated or drawn.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
    public enum ParticleSystemSimulationSpace { Local, World, Custom }
    public enum ParticleSystemScalingMode { Hierarchy, Local, Shape }
    public enum ParticleSystemCurveMode { Constant, Curve, TwoCurves, TwoConstants }
    public enum ParticleSystemGradientMode { Color, Gradient, TwoColors, TwoGradients, RandomColor }
    public enum ParticleSystemShapeType { Sphere = 0, Hemisphere = 2, Cone = 4, Box = 5, Mesh = 6, ConeVolume = 8, Circle = 10, SingleSidedEdge = 12, MeshRenderer = 13, SkinnedMeshRenderer = 14 }
    public enum ParticleSystemRenderMode { Billboard, Stretch, HorizontalBillboard, VerticalBillboard, Mesh, None }

    public sealed class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode { get; set; }
            public float constant { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
            public float curveMultiplier { get; set; }
            public AnimationCurve curve { get; set; }
            public MinMaxCurve(float constant) : this() { this.constant = constantMax = constant; mode = ParticleSystemCurveMode.Constant; curveMultiplier = 1f; }
            public MinMaxCurve(float min, float max) : this() { constantMin = min; constantMax = max; constant = max; mode = ParticleSystemCurveMode.TwoConstants; }
            public float Evaluate(float time) { return mode == ParticleSystemCurveMode.Curve && curve != null ? curve.Evaluate(time) * curveMultiplier : mode == ParticleSystemCurveMode.TwoConstants ? (constantMin + constantMax) / 2f : constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MinMaxGradient
        {
            public ParticleSystemGradientMode mode { get; set; }
            public Color color { get; set; }
            public Color colorMin { get; set; }
            public Color colorMax { get; set; }
            public Gradient gradient { get; set; }
            public MinMaxGradient(Color color) : this() { this.color = colorMax = color; mode = ParticleSystemGradientMode.Color; }
            public MinMaxGradient(Color min, Color max) : this() { colorMin = min; colorMax = max; color = max; mode = ParticleSystemGradientMode.TwoColors; }
            public MinMaxGradient(Gradient gradient) : this() { this.gradient = gradient; mode = ParticleSystemGradientMode.Gradient; }
            public Color Evaluate(float time) { return mode == ParticleSystemGradientMode.Gradient && gradient != null ? gradient.Evaluate(time) : color; }
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }

        [Serializable] internal sealed class Settings
        {
            public float duration = 5f, startDelay, startLifetime = 5f, startSpeed = 5f, startSize = 1f, startRotation, gravityModifier, simulationSpeed = 1f, rateOverTime = 10f;
            public bool loop = true, playOnAwake = true, emissionEnabled = true;
            public int maxParticles = 1000;
            public Color startColor = Color.white;
            public ParticleSystemSimulationSpace space;
            public ParticleSystemScalingMode scaling = ParticleSystemScalingMode.Local;
        }
        internal Settings mSettings = new Settings();

        public struct MainModule
        {
            internal ParticleSystem mSystem;
            private Settings S { get { return mSystem.mSettings; } }
            public float duration { get { return S.duration; } set { S.duration = value; } }
            public bool loop { get { return S.loop; } set { S.loop = value; } }
            public bool playOnAwake { get { return S.playOnAwake; } set { S.playOnAwake = value; } }
            /// <summary>
            /// Setters here keep only the curve's constant (for a TwoConstants range, its max), so
            /// a curve or range set through main reads back as one constant, unlike Unity, which
            /// stores the whole MinMaxCurve.
            /// </summary>
            public MinMaxCurve startDelay { get { return S.startDelay; } set { S.startDelay = value.constant; } }
            public MinMaxCurve startLifetime { get { return S.startLifetime; } set { S.startLifetime = value.constant; } }
            public MinMaxCurve startSpeed { get { return S.startSpeed; } set { S.startSpeed = value.constant; } }
            public MinMaxCurve startSize { get { return S.startSize; } set { S.startSize = value.constant; } }
            public MinMaxCurve startRotation { get { return S.startRotation; } set { S.startRotation = value.constant; } }
            public MinMaxCurve gravityModifier { get { return S.gravityModifier; } set { S.gravityModifier = value.constant; } }
            /// <summary>
            /// Only the gradient's color is kept, so a gradient or two-color range is lost, unlike
            /// Unity, which keeps the whole MinMaxGradient.
            /// </summary>
            public MinMaxGradient startColor { get { return S.startColor; } set { S.startColor = value.color; } }
            public float simulationSpeed { get { return S.simulationSpeed; } set { S.simulationSpeed = value; } }
            public int maxParticles { get { return S.maxParticles; } set { S.maxParticles = value; } }
            public ParticleSystemSimulationSpace simulationSpace { get { return S.space; } set { S.space = value; } }
            public ParticleSystemScalingMode scalingMode { get { return S.scaling; } set { S.scaling = value; } }
        }
        public struct EmissionModule
        {
            internal ParticleSystem mSystem;
            public bool enabled { get { return mSystem.mSettings.emissionEnabled; } set { mSystem.mSettings.emissionEnabled = value; } }
            /// <summary>
            /// As in main, only the constant is kept, while Unity keeps the whole curve.
            /// </summary>
            public MinMaxCurve rateOverTime { get { return mSystem.mSettings.rateOverTime; } set { mSystem.mSettings.rateOverTime = value.constant; } }
            public float rateOverTimeMultiplier { get { return mSystem.mSettings.rateOverTime; } set { mSystem.mSettings.rateOverTime = value; } }
        }

        private float mStartedAt = -1f, mPausedAt = -1f;
        private bool mEmitting;
        public MainModule main { get { return new MainModule { mSystem = this }; } }
        public EmissionModule emission { get { return new EmissionModule { mSystem = this }; } }
        public ShapeModule shape { get { return new ShapeModule { mSystem = this }; } }
        internal ParticleSystemShapeType mShape = ParticleSystemShapeType.Cone;
        internal float mRadius = 1f, mAngle = 25f;
        public struct ShapeModule
        {
            internal ParticleSystem mSystem;
            /// <summary>
            /// enabled, mesh and meshRenderer live only on this struct copy and are lost on the
            /// next shape read, unlike Unity, where each write reaches the system.
            /// </summary>
            public bool enabled { get; set; }
            public ParticleSystemShapeType shapeType { get { return mSystem.mShape; } set { mSystem.mShape = value; } }
            public float radius { get { return mSystem.mRadius; } set { mSystem.mRadius = value; } }
            public float angle { get { return mSystem.mAngle; } set { mSystem.mAngle = value; } }
            public Mesh mesh { get; set; }
            public MeshRenderer meshRenderer { get; set; }
        }

        [Obsolete] public float duration { get { return mSettings.duration; } }
        [Obsolete] public bool loop { get { return mSettings.loop; } set { mSettings.loop = value; } }
        [Obsolete] public bool playOnAwake { get { return mSettings.playOnAwake; } set { mSettings.playOnAwake = value; } }
        [Obsolete] public Color startColor { get { return mSettings.startColor; } set { mSettings.startColor = value; } }
        [Obsolete] public float startSize { get { return mSettings.startSize; } set { mSettings.startSize = value; } }
        [Obsolete] public float startSpeed { get { return mSettings.startSpeed; } set { mSettings.startSpeed = value; } }
        [Obsolete] public float startLifetime { get { return mSettings.startLifetime; } set { mSettings.startLifetime = value; } }
        [Obsolete] public float startDelay { get { return mSettings.startDelay; } set { mSettings.startDelay = value; } }
        [Obsolete] public float startRotation { get { return mSettings.startRotation; } set { mSettings.startRotation = value; } }
        [Obsolete] public float gravityModifier { get { return mSettings.gravityModifier; } set { mSettings.gravityModifier = value; } }
        [Obsolete] public float playbackSpeed { get { return mSettings.simulationSpeed; } set { mSettings.simulationSpeed = value; } }
        [Obsolete] public float emissionRate { get { return mSettings.rateOverTime; } set { mSettings.rateOverTime = value; } }
        [Obsolete] public bool enableEmission { get { return mSettings.emissionEnabled; } set { mSettings.emissionEnabled = value; } }
        [Obsolete] public int maxParticles { get { return mSettings.maxParticles; } set { mSettings.maxParticles = value; } }
        [Obsolete] public ParticleSystemSimulationSpace simulationSpace { get { return mSettings.space; } set { mSettings.space = value; } }

        private float Elapsed { get { return mStartedAt < 0f ? 0f : ((mPausedAt >= 0f ? mPausedAt : Time.time) - mStartedAt) * mSettings.simulationSpeed; } }
        public float time { get { return mSettings.loop && mSettings.duration > 0f ? Elapsed % mSettings.duration : Math.Min(Elapsed, mSettings.duration); } set { mStartedAt = Time.time - value; } }
        public bool isEmitting { get { return mEmitting && mPausedAt < 0f && (mSettings.loop || Elapsed < mSettings.duration); } }
        public bool isPlaying { get { return mStartedAt >= 0f && mPausedAt < 0f && (mSettings.loop && mEmitting || Elapsed < mSettings.duration + mSettings.startLifetime); } }
        public bool isPaused { get { return mPausedAt >= 0f; } }
        public bool isStopped { get { return !isPlaying && !isPaused; } }
        /// <summary>
        /// An estimate: elapsed time (capped at startLifetime) times rate, capped at maxParticles;
        /// e.g. rate 10 after 0.5 s gives 5. Unity counts the live particles instead.
        /// </summary>
        public int particleCount { get { return isPlaying && mSettings.emissionEnabled ? Math.Min(mSettings.maxParticles, (int)(Math.Min(Elapsed, mSettings.startLifetime) * mSettings.rateOverTime)) : 0; } }

        private ParticleSystem[] Tree(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (var p in Tree(withChildren)) { if (p.mPausedAt >= 0f) { p.mStartedAt += Time.time - p.mPausedAt; p.mPausedAt = -1f; } else { p.mStartedAt = Time.time; } p.mEmitting = true; } }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (var p in Tree(withChildren)) { p.mEmitting = false; if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) p.mStartedAt = -1f; p.mPausedAt = -1f; }
        }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { foreach (var p in Tree(withChildren)) if (p.mStartedAt >= 0f && p.mPausedAt < 0f) p.mPausedAt = Time.time; }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { foreach (var p in Tree(withChildren)) if (!p.mEmitting) p.mStartedAt = -1f; }
        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
        /// <summary>
        /// restart is ignored: each call sets the elapsed time to t from scratch and pauses, unlike
        /// Unity, where false advances from the current time.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart) { foreach (var p in Tree(withChildren)) { p.mStartedAt = Time.time - t; p.mPausedAt = Time.time; } }
        public bool IsAlive() { return IsAlive(true); }
        public bool IsAlive(bool withChildren) { return Tree(withChildren).Any(p => p.isPlaying); }
        /// <summary>
        /// count is ignored and no particles are added; only a system not yet started gets its
        /// clock started, unlike Unity, which emits count particles at once.
        /// </summary>
        public void Emit(int count) { if (mStartedAt < 0f) { mStartedAt = Time.time; } }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
        public ParticleSystemRenderMode renderMode { get; set; }
        public Mesh mesh { get; set; }
        public float lengthScale { get; set; } = 2f;
        public float velocityScale { get; set; }
        public float maxParticleSize { get; set; } = 0.5f;
        public float sortingFudge { get; set; }
    }

    [Obsolete] public sealed class ParticleRenderer : Renderer { }
    [Obsolete] public struct Particle { public Vector3 position { get; set; } public float rotation { get; set; } public float size { get; set; } public float energy { get; set; } }

    [Obsolete] public sealed class ParticleEmitter : Component
    {
        private Particle[] mParticles = new Particle[0];
        public bool emit { get; set; }
        public float maxEmission { get; set; }
        public int particleCount { get { return mParticles.Length; } }
        /// <summary>A copy, as the legacy emitter gives; changes count once it is assigned back.</summary>
        public Particle[] particles { get { return (Particle[])mParticles.Clone(); } set { mParticles = (Particle[])value.Clone(); } }
        public void ClearParticles() { mParticles = new Particle[0]; }
        public void Emit() { if (mParticles.Length < (int)maxEmission) { Array.Resize(ref mParticles, mParticles.Length + 1); } }
    }
}
