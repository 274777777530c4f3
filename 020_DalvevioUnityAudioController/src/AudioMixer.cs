/*
 * Holds the playback settings for one sound as a serializable set of properties. The constructors
 * fill in the channel, an optional ducker and the non-zero defaults, and every property stays
 * writable afterwards.
 */
using System;

namespace Dalvevio.Unity.AudioController
{
    /// <summary>
    /// Settings a sound is played with; the defaults are those of a fresh engine AudioSource at full
    /// volume.
    /// </summary>
    [Serializable]
    public class AudioMixer : IAudioMixer
    {
        public AudioMixer(AudioChannel.ChannelType channelType)
            : this(channelType, null)
        { }

        public AudioMixer(AudioChannel.ChannelType channelType, AudioChannelDucker channelDucker)
        {
            ChannelType = channelType;
            ChannelDucker = channelDucker;
            // Loop, PanLevel and Pan2D are not set here, so they keep the field defaults of false
            // and 0.
            Volume = 1.0f;
            DopplerLevel = 1.0f;
            MinDistance = 1.0f;
            MaxDistance = 500.0f;
        }

        public AudioChannel.ChannelType ChannelType { get; set; }

        public float Volume { get; set; }

        public bool Loop { get; set; }

        public float DopplerLevel { get; set; }

        public float MaxDistance { get; set; }

        public float MinDistance { get; set; }

        public float PanLevel { get; set; }

        public float Pan2D { get; set; }

        public AudioChannelDucker ChannelDucker { get; set; }
    }
}
