/*
 * Serializable settings that lower another channel's volume while a sound plays. Duck and UnDuck
 * fetch the controller through DefaultAudioControllerFactory.GetController and fade the target
 * channel's duck modifier out or back to 1.
 */
using System;
using UnityEngine;

namespace Dalvevio.Unity.AudioController
{
    [Serializable]
    public class AudioChannelDucker
    {
        public AudioChannel.ChannelType TargetChannel;
        /// <summary>
        /// Range limits only the inspector slider; the constructors store any value as given.
        /// </summary>
        [Range(0, 1.0f)]
        public float VolumeModifier = 1.0f;
        public float FadeOutSeconds = 0.2f;
        public float FadeInSeconds = 0.1f;

        public AudioChannelDucker()
        {
            TargetChannel = AudioChannel.ChannelType.Music;
            VolumeModifier = 1.0f;
        }

        public AudioChannelDucker(AudioChannel.ChannelType targetChannel, float volumeModifier, float fadeOutSeconds, float fadeInSeconds)
        {
            TargetChannel = targetChannel;
            VolumeModifier = volumeModifier;
            FadeOutSeconds = fadeOutSeconds;
            FadeInSeconds = fadeInSeconds;
        }

        public AudioChannelDucker(AudioChannel.ChannelType targetChannel, float volumeModifier)
        {
            TargetChannel = targetChannel;
            VolumeModifier = volumeModifier;
            FadeOutSeconds = 0.2f;
            FadeInSeconds = 0.1f;
        }

        public void Duck()
        {
            // A modifier of exactly 1.0 means no ducking, so no channel lookup happens; otherwise
            // SetDuckModifier clamps the value to [0,1].
            if (VolumeModifier != 1.0f)
            {
                DefaultAudioControllerFactory.GetController()
                                             .GetAudioChannel(TargetChannel)
                                             .SetDuckModifier(VolumeModifier, FadeOutSeconds);
            }
        }

        public void UnDuck()
        {
            if (VolumeModifier != 1.0f)
            {
                // Restores the target channel to full volume and does not check whether some other
                // ducker is still active on it.
                DefaultAudioControllerFactory.GetController().GetAudioChannel(TargetChannel).UnDuck(FadeInSeconds);
            }
        }
    }
}
