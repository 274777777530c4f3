/*
 * Tests that a channel's effective volume is its set volume times a duck factor, faded linearly
 * over the given time, and clamped at 1.
 */
using System;
using Dalvevio.Unity.AudioController;
using Xunit;

namespace RENSAREN.Tests
{
    public class AudioTests
    {
        [Fact]
        public void DuckingFadesTheChannelVolumeOverItsTimeAndUnduckRestoresIt()
        {
            var channel = new AudioChannel(AudioChannel.ChannelType.Effects, null);
            channel.SetChannelVolume(0.8f);

            // A duck to 0.5 over 0.2 s is halfway done after 100 ms: 1 − 0.5 × 0.5 = 0.75, so the
            // volume is 0.8 × 0.75.
            channel.SetDuckModifier(0.5f, 0.2f);
            channel.Update(TimeSpan.FromMilliseconds(100));
            Assert.Equal(0.8f * 0.75f, channel.Volume, 4);

            channel.Update(TimeSpan.FromSeconds(1.2));
            Assert.Equal(0.4f, channel.Volume, 4);

            channel.UnDuck(0.1f);
            channel.Update(TimeSpan.FromSeconds(1));
            Assert.Equal(0.8f, channel.Volume, 4);

            channel.SetChannelVolume(3f);
            Assert.Equal(1f, channel.Volume);
        }
    }
}
