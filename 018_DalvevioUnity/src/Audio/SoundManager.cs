using System;

using Dalvevio.Core.Unity.Interfaces;
using Dalvevio.Unity.ResourceLoading;
using Dalvevio.Unity.AudioController;
using UnityEngine;
using RENSAREN.Core.Compability.Logging;

namespace Dalvevio.Unity.Audio
{
	/// <summary>
	/// Loads audio clips from the resources and plays them through the audio controller.
	/// </summary>
	public static class SoundManager
	{
		/// <summary>
		/// Captured once at type initialisation; every playback in this class goes through this one
		/// controller.
		/// </summary>
		private static readonly IAudioController sAudioController = DefaultAudioControllerFactory.GetController();

		public static AudioClip LoadAudioClip(string path)
		{
			var returnValue = UnityResources.Instance.Load<AudioClip>(path);

			// Failures are logged and returned as null; callers must handle a null clip.
			if (returnValue == null)
			{
				global::RENSAREN.Core.Compability.Logging.Logger.Error("SoundManager-LoadAudioClip: could not load clip from : {0}", path);
			}

			return returnValue;
		}

		/// <summary>
		/// Plays the sound.
		/// </summary>
		/// <returns>If return value is stored, you can use it to fade in/out the sound.</returns>
		/// <param name="clip">Clip.</param>
		/// <param name="mixer">Mixer.</param>
		/// <param name="callback"></param>
		public static IAudioHandle PlaySound(AudioClip clip, AudioMixer mixer, Action callback)
		{
			return PlaySound(clip, mixer, null, callback);
		}

		public static IAudioHandle PlaySound(AudioClip clip, AudioMixer mixer)
		{
		    return PlaySound(clip, mixer, null, () => {});
		}

		public static IAudioHandle PlaySound(AudioClip clip, AudioChannel.ChannelType audioChannelType)
		{
		    return PlaySound(clip, new AudioMixer(audioChannelType), () => {});
		}

		/// <summary>
		/// Plaies a sound
		/// </summary>
		/// <returns>If return value is stored, you can use it to fade in/out the sound.</returns>
		/// <param name="path">receives the sound path.</param>
		/// <param name="mixer">Delivers the Mixer for the sound</param>
		/// <param name="callback"></param>
		public static IAudioHandle PlaySound(string path, AudioMixer mixer, Action callback)
		{
			var audioClip = LoadAudioClip(path);

			if (audioClip != null)
			{
				return PlaySound(audioClip, mixer, callback);
			}
			
			Logger.Error("Error playing sound {0}: couldn't find the specified path", path);
			// Callers get null when the clip is missing, so handles from PlaySound must be
			// null-checked.
			return null;
		}

		public static IAudioHandle PlaySound(string path, AudioMixer mixer)
		{
			return PlaySound(path, mixer, () => { });
		}

		public static IAudioHandle PlayRandomSound(AudioChannel.ChannelType audioChannelType, params string[] paths)
		{
		    // An empty path list throws, since Range(0, 0) returns 0.
		    string path = paths[UnityEngine.Random.Range(0, paths.Length)];
		    return PlaySound(path, audioChannelType);
		}

		public static IAudioHandle PlaySound(string path, AudioChannel.ChannelType audioChannelType)
		{
		    // Passes a null callback, unlike the clip overloads which pass an empty delegate.
		    return PlaySound(path, new AudioMixer(audioChannelType), null);
		}

		public static IAudioHandle PlaySound(string path, AudioChannel.ChannelType audioChannelType, Action callback)
		{
			return PlaySound(path, new AudioMixer(audioChannelType), callback);
		}

		public static IAudioHandle PlaySound(AudioClip audioClip, AudioMixer audioMixer, Core.Unity.GameObject gameObject, Action callback)
		{
			return sAudioController.Play(new Core.Unity.AudioClip(audioClip), audioMixer, gameObject, callback);
		}

		public static IAudioHandle PlaySound(AudioClip audioClip, AudioMixer audioMixer, Core.Unity.GameObject gameObject)
		{
		    return PlaySound(audioClip, audioMixer, gameObject, () => { });
		}
	}
}
