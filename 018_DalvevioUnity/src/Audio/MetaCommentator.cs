/*
 * Plays one incidental line at a time on the Effects channel through a mixer carrying a
 * Commentator-channel ducker set to 0.5. Each new Speak stops the line before it.
 * SpeakOnFirstWithBackup hands the play to FirstOnDevice.Do, keyed by the clip path, and speaks
 * the alternative path when that call returns false. MetaCommentatorFactory hands out one shared
 * instance.
 */
using System;

using Dalvevio.Unity.AudioController;
using Dalvevio.Core.Unity.Interfaces;
using UnityEngine;
using RENSAREN.Core.Compability.Logging;

namespace Dalvevio.Unity.Audio
{
	/// <summary>
	/// The Special Commentator that just talks incidental crappy things away.
	/// It's his job.
	/// See other side the <see cref="Commentator"/>
	/// </summary>
	public class MetaCommentator : IAudioStoppable
	{
		private IAudioHandle mCurrentAudioHandle;
		private readonly IAudioController mAudioController;
		private readonly AudioMixer mCommentatorMixer;

		public MetaCommentator()
		{
			mAudioController = DefaultAudioControllerFactory.GetController();
			mCommentatorMixer =
				new AudioMixer(
					AudioChannel.ChannelType.Effects,
					new AudioChannelDucker(AudioChannel.ChannelType.Commentator, .5f)
				);
		}

		public void Speak(IAudioClip clip)
		{
			// Interrupts the current line, so only the most recent request is heard.
			if (mCurrentAudioHandle != null)
			{
				mCurrentAudioHandle.Stop();
			}

			mCurrentAudioHandle = mAudioController.Play(clip, mCommentatorMixer);
		}

		public void Speak(string clipPath)
		{
			var clip = SoundManager.LoadAudioClip(clipPath);
			if (clip != null)
			{
				IAudioClip audioClip = new Core.Unity.AudioClip(clip);
				Speak(audioClip);
			}
			else
			{
				Logger.Error("MetaCommentator-Speak: couldn't load clip from {0}", clipPath);
			}
		}

		public void SpeakOnFirstWithBackup(string clipPath, string alternativePath)
		{
            // The clip is wrapped before the path check, so an empty path or a failed load both
            // end in the error branch.
            IAudioClip clip = new Core.Unity.AudioClip(SoundManager.LoadAudioClip(clipPath));
            if (!string.IsNullOrEmpty(clipPath) && clip.EngineObject != null)
            {
                Action onFirstAction = () => Speak(clip);

                // The lambda captures the already-loaded clip, so the first-time play does not
                // load it again.
                if (!FirstOnDevice.Do(onFirstAction, clipPath))
                {
                    if (!string.IsNullOrEmpty(alternativePath))
                    {
                        Speak(alternativePath);
                    }
                }
            }
            else
            {
                Logger.Error("MetaCommentator-SpeakOnFirst: couldn't load clip from {0}", clipPath);
            }
		}

		public void SpeakOnFirst(string clipPath)
		{
			// An empty alternative means that nothing plays when FirstOnDevice.Do returns false.
			SpeakOnFirstWithBackup(clipPath, "");
		}

		public void SpeakRandom(params string[] clips)
		{
			Speak(clips[UnityEngine.Random.Range(0, clips.Length)]);
		}

		public void Stop()
		{
			if (mCurrentAudioHandle != null)
			{
				mCurrentAudioHandle.Stop();
			}
		}
	}

	/// <summary>
	/// Creates one MetaCommentator on the first read of Instance and returns it afterwards.
	/// </summary>
	public static class MetaCommentatorFactory
	{
		private static MetaCommentator sCommentator;

		/// <summary>
		/// Singleton instance is given.
		/// </summary>
		public static MetaCommentator Instance
		{
			get
			{
				if (sCommentator == null)
				{
					sCommentator = new MetaCommentator();
				}
				return sCommentator;
			}
		}
	}
}
