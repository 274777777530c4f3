namespace Dalvevio.Unity.AudioController
{
    /// <summary>
    /// How a sound is to be played: its channel, volume and 3D settings, and the channel it ducks
    /// while it plays.
    /// </summary>
    public interface IAudioMixer
    {
        AudioChannel.ChannelType ChannelType { get; set; }

        float Volume { get; set; }

        bool Loop { get; set; }

        float DopplerLevel { get; set; }

        float MaxDistance { get; set; }

        float MinDistance { get; set; }

        float PanLevel { get; set; }

        float Pan2D { get; set; }

        /// <summary>
        /// Null when the sound ducks no channel.
        /// </summary>
        AudioChannelDucker ChannelDucker { get; set; }
    }
}
