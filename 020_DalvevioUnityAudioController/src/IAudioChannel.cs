using System;

namespace Dalvevio.Unity.AudioController
{
    /// <summary>
    /// One volume group of sounds, as the controller and the handles in it see it.
    /// </summary>
    public interface IAudioChannel
    {
        AudioChannel.ChannelType Type { get; set; }

        /// <summary>
        /// The channel volume with the current duck modifier applied.
        /// </summary>
        float Volume { get; }

        bool IsMuted { get; set; }

        IAudioController ParentAudioController { get; set; }

        void SetChannelVolume(float volume);

        void SetMute(bool isMuted);

        void SetDuckModifier(float volumeModifier, float fadeOutSeconds);

        void UnDuck(float fadeInSeconds);

        void AdjustVolumes();

        void StartAudioHandle(AudioHandle audioHandle);

        void OnStartLerp(AudioHandle audioHandle);

        void OnAudioHandleDestroy(AudioHandle handle);

        void Update(TimeSpan frameDuration);
    }
}
