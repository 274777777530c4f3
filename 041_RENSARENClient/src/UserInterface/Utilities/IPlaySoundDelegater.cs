/*
 * Plays a sound on a given audio channel type, taking either a path string or an AudioClip, and
 * returns an IAudioHandle.
 */
using Dalvevio.Unity.AudioController;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.Utilities
{
	public interface IPlaySoundDelegater
	{
		IAudioHandle PlaySound(string path, AudioChannel.ChannelType audioChannelType);
		IAudioHandle PlaySound(AudioClip clip, AudioChannel.ChannelType audioChannelType);
	}
}
