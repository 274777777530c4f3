// Stand-in for the Unity engine's audio (AudioClip, AudioSource, AudioListener, AudioSettings): a
// source plays its clip on the stand-in's clock (time advances, isPlaying ends with the clip); no
// sound is made.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }
    public enum AudioVelocityUpdateMode { Auto, Fixed, Dynamic }
    public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed }
    public enum AudioSpeakerMode { Raw = 0, Mono = 1, Stereo = 2, Quad = 3, Surround = 4, Mode5point1 = 5, Mode7point1 = 6, Prologic = 7 }
    public enum AudioType { UNKNOWN = 0, ACC = 1, AIFF = 2, IT = 10, MOD = 12, MPEG = 13, OGGVORBIS = 14, S3M = 17, WAV = 20, XM = 21, XMA = 22, VAG = 23, AUDIOQUEUE = 24 }

    public sealed class AudioClip : Object
    {
        private float[] mData = new float[0];
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
        public bool isReadyToPlay { get { return true; } }
        /// <summary>
        /// loadState is always Loaded and isReadyToPlay always true here, and LoadAudioData and
        /// UnloadAudioData change nothing, whereas in Unity these follow the clip's actual loading.
        /// </summary>
        public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }
        public bool preloadAudioData { get { return true; } }
        public bool loadInBackground { get { return false; } }
        public bool LoadAudioData() { return true; }
        public bool UnloadAudioData() { return true; }

        public delegate void PCMReaderCallback(float[] data);
        public delegate void PCMSetPositionCallback(int position);
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, mData = new float[lengthSamples * channels] };
        }
        /// <summary>
        /// Both overloads that take PCM callbacks drop the callbacks and the stream flag, so the
        /// clip's data stays zeroed; Unity calls the reader callback to fill the clip.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream, PCMReaderCallback pcmreadercallback) { return Create(name, lengthSamples, channels, frequency, stream); }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream, PCMReaderCallback pcmreadercallback, PCMSetPositionCallback pcmsetpositioncallback) { return Create(name, lengthSamples, channels, frequency, stream); }
        public bool GetData(float[] data, int offsetSamples) { Array.Copy(mData, Math.Min(mData.Length, offsetSamples * channels), data, 0, Math.Max(0, Math.Min(data.Length, mData.Length - offsetSamples * channels))); return true; }
        public bool SetData(float[] data, int offsetSamples) { Array.Copy(data, 0, mData, offsetSamples * channels, Math.Max(0, Math.Min(data.Length, mData.Length - offsetSamples * channels))); return true; }
    }

    public class AudioSource : Behaviour
    {
        private float mStartedAt = -1f, mPausedAt = -1f, mScheduledAt;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float panStereo { get; set; }
        [Obsolete] public float pan { get { return panStereo; } set { panStereo = value; } }
        [Obsolete] public float panLevel { get { return spatialBlend; } set { spatialBlend = value; } }
        public int priority { get; set; } = 128;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public float dopplerLevel { get; set; } = 1f;
        public float spread { get; set; }
        public float reverbZoneMix { get; set; } = 1f;
        public bool bypassEffects { get; set; }
        public bool ignoreListenerPause { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }
        public bool isVirtual { get { return false; } }

        private float Elapsed { get { return mStartedAt < 0f ? 0f : ((mPausedAt >= 0f ? mPausedAt : Time.unscaledTime) - mStartedAt) * Math.Abs(pitch); } }
        public bool isPlaying
        {
            get
            {
                if (mStartedAt < 0f || mPausedAt >= 0f || clip == null) return false;
                if (Time.unscaledTime < mScheduledAt) return true;
                return loop || Elapsed < clip.length;
            }
        }
        public float time
        {
            get { if (clip == null || clip.length <= 0f) return 0f; float e = Elapsed; return loop ? e % clip.length : Math.Min(e, clip.length); }
            set { mStartedAt = Time.unscaledTime - value / Math.Max(0.0001f, Math.Abs(pitch)); }
        }
        public int timeSamples { get { return clip == null ? 0 : (int)(time * clip.frequency); } set { if (clip != null) time = (float)value / clip.frequency; } }

        private void Awake() { }
        private void OnEnable() { if (playOnAwake && clip != null && mStartedAt < 0f) Play(); }
        public void Play() { mStartedAt = Time.unscaledTime; mPausedAt = -1f; mScheduledAt = 0f; }
        /// <summary>
        /// The delay argument is ignored and playback starts at once; in Unity it postpones the
        /// start.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); mStartedAt += delay; mScheduledAt = mStartedAt; }
        /// <summary>
        /// The scheduled time is ignored and playback starts at once, where Unity starts the source
        /// when dspTime reaches that time.
        /// </summary>
        public void PlayScheduled(double time) { Play(); }
        public void Stop() { mStartedAt = -1f; mPausedAt = -1f; }
        public void Pause() { if (mStartedAt >= 0f && mPausedAt < 0f) mPausedAt = Time.unscaledTime; }
        public void UnPause() { if (mPausedAt >= 0f) { mStartedAt += Time.unscaledTime - mPausedAt; mPausedAt = -1f; } }
        /// <summary>A one-shot is heard on top of the clip; it does not change what the source plays.</summary>
        public void PlayOneShot(AudioClip shot) { PlayOneShot(shot, 1f); }
        /// <summary>
        /// Only records the clip in LastOneShot; Unity actually plays it alongside the source's own
        /// clip.
        /// </summary>
        public void PlayOneShot(AudioClip shot, float volumeScale) { LastOneShot = shot; }
        public AudioClip LastOneShot { get; private set; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var s = go.AddComponent<AudioSource>();
            s.clip = clip; s.volume = volume; s.Play();
            Object.Destroy(go, clip != null ? clip.length : 0f);
        }
        /// <summary>
        /// Always yields silence (all zeros); Unity fills the buffer from what the source is
        /// playing.
        /// </summary>
        public void GetOutputData(float[] samples, int channel) { Array.Clear(samples, 0, samples.Length); }
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window) { Array.Clear(samples, 0, samples.Length); }
    }

    public enum FFTWindow { Rectangular, Triangle, Hamming, Hanning, Blackman, BlackmanHarris }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
        /// <summary>
        /// Always yields silence (all zeros); Unity fills the buffer from the mixed output the
        /// listener hears.
        /// </summary>
        public static void GetOutputData(float[] samples, int channel) { Array.Clear(samples, 0, samples.Length); }
        public static void GetSpectrumData(float[] samples, int channel, FFTWindow window) { Array.Clear(samples, 0, samples.Length); }
    }

    public struct AudioConfiguration
    {
        public AudioSpeakerMode speakerMode;
        public int dspBufferSize, sampleRate, numRealVoices, numVirtualVoices;
    }

    public sealed class AudioSettings
    {
        private static AudioConfiguration sConfig = new AudioConfiguration { speakerMode = AudioSpeakerMode.Stereo, dspBufferSize = 1024, sampleRate = 48000, numRealVoices = 32, numVirtualVoices = 512 };
        public static int outputSampleRate { get { return sConfig.sampleRate; } set { sConfig.sampleRate = value; } }
        public static AudioSpeakerMode speakerMode { get { return sConfig.speakerMode; } set { sConfig.speakerMode = value; } }
        public static AudioSpeakerMode driverCapabilities { get { return AudioSpeakerMode.Stereo; } }
        public static double dspTime { get { return Time.unscaledTime; } }
        public static AudioConfiguration GetConfiguration() { return sConfig; }
        public static bool Reset(AudioConfiguration config) { sConfig = config; return true; }
        public static void GetDSPBufferSize(out int bufferLength, out int numBuffers) { bufferLength = sConfig.dspBufferSize; numBuffers = 4; }
        public delegate void AudioConfigurationChangeHandler(bool deviceWasChanged);
        public static event AudioConfigurationChangeHandler OnAudioConfigurationChanged;
    }
}
