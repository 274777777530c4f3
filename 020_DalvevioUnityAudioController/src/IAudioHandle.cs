using System;

namespace Dalvevio.Unity.AudioController
{
    /// <summary>
    /// A playing sound as its starter sees it: its state, its volume and fades.
    /// </summary>
    public interface IAudioHandle : IAudioStoppable
    {
        bool IsPlaying { get; }

        bool IsFinished { get; }

        /// <summary>
        /// False for handles of sounds that could not be played, and after the handle is destroyed.
        /// </summary>
        bool IsValid { get; }

        bool Loop { get; }

        float Volume { get; set; }

        void SetVolume(float volume);

        /// <summary>
        /// Lets a looping sound end after its current pass.
        /// </summary>
        void StopLooping();

        void StartLerp(float targetVolume, float lerpDuration);

        void StartLerp(float targetVolume, float lerpDuration, Action doneLerping);
    }
}
