/*
 * Wraps an engine AudioSource, forwarding the volume, loop, distance and Doppler settings directly
 * and mapping PanLevel onto the engine's spatialBlend. Beside the engine clip it keeps its own
 * IAudioClip wrapper, plus a flag set by Play. IsFinished combines that flag with the playing
 * state, so a sound that has ended can be told apart from one that was never started.
 */
using Dalvevio.Core.Unity.Interfaces;
using IAudioClip = Dalvevio.Core.Unity.Interfaces.IAudioClip;

namespace Dalvevio.Unity.AudioController
{
    /// <summary>
    /// Adapts an engine AudioSource to IAudioSource; finished means it was started and has since
    /// stopped playing.
    /// </summary>
    public class AudioSource : IAudioSource
    {
        private readonly UnityEngine.AudioSource mAudioSource;
        private IAudioClip mAudioClip;
        /// <summary>
        /// Set by Play and never cleared. After Stop, IsFinished therefore reads true, and it stays
        /// true until the source plays again.
        /// </summary>
        private bool mWasStarted;

        public AudioSource(UnityEngine.AudioSource audioSource)
        {
            mAudioSource = audioSource;
            // A clip already on the engine source is wrapped here, so AudioClip and IsReadyToPlay
            // see it. Without one, IsReadyToPlay is false until a clip is assigned.
            if (audioSource.clip != null)
            {
                mAudioClip = new Core.Unity.AudioClip(audioSource.clip);
            }
        }

        public float Volume
        {
            get { return mAudioSource.volume; }
            set { mAudioSource.volume = value; }
        }

        public bool Loop
        {
            get { return mAudioSource.loop; }
            set { mAudioSource.loop = value; }
        }

        public float PanLevel
        {
            get { return mAudioSource.spatialBlend; }
            set { mAudioSource.spatialBlend = value; }
        }

        public float MinDistance
        {
            get { return mAudioSource.minDistance; }
            set { mAudioSource.minDistance = value; }
        }

        public float MaxDistance
        {
            get { return mAudioSource.maxDistance; }
            set { mAudioSource.maxDistance = value; }
        }

        public float DopplerLevel
        {
            get { return mAudioSource.dopplerLevel; }
            set { mAudioSource.dopplerLevel = value; }
        }

        public IAudioClip AudioClip
        {
            get { return mAudioClip; }
            set
            {
                mAudioClip = value;
                // The wrapper and the engine clip are changed together, and null clears both.
                mAudioSource.clip = value != null ? value.EngineObject : null;
            }
        }

        public UnityEngine.AudioSource EngineObject
        {
            get { return mAudioSource; }
        }

        public bool IsPlaying
        {
            // Unity's overloaded equality treats a destroyed source as null, so after
            // DestroyUnityObject this reads false.
            get { return mAudioSource != null && mAudioSource.isPlaying; }
        }

        public bool IsFinished
        {
            get { return mWasStarted && !IsPlaying; }
        }

        public bool IsReadyToPlay
        {
            get { return mAudioClip != null && mAudioClip.IsReadyToPlay; }
        }

        public int GetInstanceId()
        {
            return mAudioSource.GetInstanceID();
        }

        public void Play()
        {
            mAudioSource.Play();
            // The flag is set on every Play call, so IsFinished can only become true for a sound
            // that was actually started.
            mWasStarted = true;
        }

        public void Stop()
        {
            mAudioSource.Stop();
        }

        public void DestroyUnityObject()
        {
            // Destroys only the AudioSource component, not its game object. The engine carries out
            // the destruction at the end of the current frame.
            UnityEngine.Object.Destroy(mAudioSource);
        }
    }
}
