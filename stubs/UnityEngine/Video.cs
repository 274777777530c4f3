// Stand-in for the Unity engine's video (UnityEngine.Video) and profiler (UnityEngine.Profiling): a
// VideoPlayer plays its clip or url on the stand-in's clock and raises its events (prepared, started,
// loop point reached) from the player loop; no frame is decoded. Profiler samples count nothing.
using System;

namespace UnityEngine.Video
{
    /// <summary>
    /// Only `PlayerLoop`, `Time`, `GC` and `HttpClient` are used here. Nothing is decoded or
    /// rendered. `audioTrackCount` is fixed at 1 in this stub, unlike Unity, which reports the
    /// number of audio tracks in the source.
    /// </summary>
    public enum VideoSource { VideoClip, Url }
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }
    public enum VideoAudioOutputMode { None, AudioSource, Direct, APIOnly }
    public enum VideoAspectRatio { NoScaling, FitVertically, FitHorizontally, FitInside, FitOutside, Stretch }
    public enum VideoTimeSource { AudioDSPTimeSource, GameTimeSource }

    public sealed class VideoClip : Object
    {
        public double length { get; set; } = 1.0;
        public ulong frameCount { get { return (ulong)(length * frameRate); } }
        public double frameRate { get; set; } = 30.0;
        public uint width { get; set; } = 1280;
        public uint height { get; set; } = 720;
        public string originalPath { get; set; } = "";
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);
        public delegate void FrameReadyEventHandler(VideoPlayer source, long frameIdx);
        public delegate void TimeEventHandler(VideoPlayer source, double seconds);
        public event EventHandler prepareCompleted, started, loopPointReached, seekCompleted, frameDropped;
        public event ErrorEventHandler errorReceived;
        public event FrameReadyEventHandler frameReady;
        public event TimeEventHandler clockResyncOccurred;

        private bool mPrepared, mPlaying, mPaused;
        private float mStartedAt, mPausedAt;
        public VideoSource source { get; set; }
        public VideoClip clip { get; set; }
        public string url { get; set; }
        public VideoRenderMode renderMode { get; set; }
        public RenderTexture targetTexture { get; set; }
        public Camera targetCamera { get; set; }
        public Renderer targetMaterialRenderer { get; set; }
        public string targetMaterialProperty { get; set; } = "_MainTex";
        public float targetCameraAlpha { get; set; } = 1f;
        public VideoAspectRatio aspectRatio { get; set; }
        public VideoAudioOutputMode audioOutputMode { get; set; }
        public VideoTimeSource timeSource { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool waitForFirstFrame { get; set; } = true;
        public bool isLooping { get; set; }
        public bool skipOnDrop { get; set; } = true;
        public bool sendFrameReadyEvents { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public bool isPrepared { get { return mPrepared; } }
        public bool isPlaying { get { return mPlaying && !mPaused; } }
        public bool isPaused { get { return mPaused; } }
        public bool canSetTime { get { return true; } }
        public Texture texture { get { return targetTexture; } }
        public double length { get { return clip != null ? clip.length : 0.0; } }
        public ulong frameCount { get { return clip != null ? clip.frameCount : 0; } }
        public float frameRate { get { return clip != null ? (float)clip.frameRate : 30f; } }
        public uint width { get { return clip != null ? clip.width : 0; } }
        public uint height { get { return clip != null ? clip.height : 0; } }
        public ushort audioTrackCount { get { return 1; } }
        public double time
        {
            get { if (!mPlaying) return 0.0; return ((mPaused ? mPausedAt : Time.time) - mStartedAt) * playbackSpeed; }
            set { mStartedAt = (mPaused ? mPausedAt : Time.time) - (float)value / Math.Max(0.0001f, playbackSpeed); seekCompleted?.Invoke(this); }
        }
        public long frame { get { return (long)(time * frameRate); } set { time = value / (double)frameRate; } }

        private bool HasMedia { get { return source == VideoSource.VideoClip ? clip != null : !string.IsNullOrEmpty(url); } }

        /// <summary>Prepared at the next frame (errorReceived when there is nothing to play).</summary>
        public void Prepare()
        {
            if (mPrepared) return;
            PlayerLoop.AtNextFrame(() =>
            {
                if (!HasMedia) { errorReceived?.Invoke(this, "VideoPlayer has no source to play"); return; }
                mPrepared = true;
                prepareCompleted?.Invoke(this);
            });
        }
        public void Play()
        {
            if (mPaused) { mStartedAt += Time.time - mPausedAt; mPaused = false; return; }
            if (!HasMedia) { errorReceived?.Invoke(this, "VideoPlayer has no source to play"); return; }
            mPrepared = true; mPlaying = true; mStartedAt = Time.time;
            started?.Invoke(this);
        }
        public void Pause() { if (mPlaying && !mPaused) { mPaused = true; mPausedAt = Time.time; } }
        public void Stop() { mPlaying = false; mPaused = false; mPrepared = false; }
        public void StepForward() { frame = frame + 1; }
        /// <summary>
        /// These three audio calls have empty bodies and ignore their arguments in this stub,
        /// unlike Unity, which sets the track's direct volume, its target `AudioSource` or whether
        /// it is enabled.
        /// </summary>
        public void SetDirectAudioVolume(ushort trackIndex, float volume) { }
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }
        public void EnableAudioTrack(ushort trackIndex, bool enabled) { }

        private void OnEnable() { if (playOnAwake) Play(); }
        private void OnDisable() { Stop(); }
        /// <summary>Raises loopPointReached when the clip's end passes (and starts again when looping).</summary>
        private void LateUpdate()
        {
            if (!isPlaying || length <= 0.0 || time < length) return;
            loopPointReached?.Invoke(this);
            if (isLooping) mStartedAt = Time.time; else { mPlaying = false; }
        }
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static bool enabled { get; set; }
        /// <summary>
        /// `supported` is fixed at false in this stub, while Unity reports true in the editor and
        /// in development builds.
        /// </summary>
        public static bool supported { get { return false; } }
        public static string logFile { get; set; }
        /// <summary>
        /// `BeginSample` and `EndSample` have empty bodies in this stub, so no sample is ever
        /// recorded, unlike Unity's profiler.
        /// </summary>
        public static void BeginSample(string name) { }
        public static void BeginSample(string name, Object targetObject) { }
        public static void EndSample() { }
        /// <summary>
        /// These figures come from the .NET garbage collector (`GC`), not from Unity's Mono heap
        /// counters.
        /// </summary>
        public static long GetMonoUsedSizeLong() { return GC.GetTotalMemory(false); }
        public static long GetMonoHeapSizeLong() { return GC.GetGCMemoryInfo().HeapSizeBytes; }
        public static long GetTotalAllocatedMemoryLong() { return GC.GetTotalAllocatedBytes(); }
        /// <summary>
        /// This returns 0 for every object in this stub, unlike Unity, which gives the object's
        /// memory size.
        /// </summary>
        public static long GetRuntimeMemorySizeLong(Object o) { return 0; }
        public static uint GetMonoUsedSize() { return (uint)GetMonoUsedSizeLong(); }
        public static uint GetTotalAllocatedMemory() { return (uint)Math.Min(uint.MaxValue, GetTotalAllocatedMemoryLong()); }
    }
}
