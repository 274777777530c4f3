/*
 * Keeps the current music handle plus, during a crossfade, the incoming one. PlayMusic and
 * FadeInMusic stop both, then start a new looping track on the Music channel. CrossFadeTo starts
 * the new track at volume 0, fades the old one down and the new one up, and LerpDone then stops
 * the old track and promotes the new one to current. FadeOut fades both to zero and then calls
 * Stop. Stop leaves both fields set.
 */
using Dalvevio.Unity.AudioController;
using UnityEngine;
using RENSAREN.Core.Compability.Logging;

namespace Dalvevio.Unity.Audio
{
	public class MusicPlayer : IAudioStoppable
	{
		private IAudioHandle mCurrentAudioHandle;
		private IAudioHandle mCrossingToAudioHandle;

		#region Logging

		/// <summary>
		/// This method will only be called if the symbol conditional is defined
		/// </summary>
		/// <param name="message">The warning message to write.</param>
		/// <param name="parameters">Parameters (if any) to format the message with.</param>
		[System.Diagnostics.Conditional("VERBOSE")]
		private static void LogWarning(string message, params object[] parameters)
		{
			Logger.Warning(string.Format("{0}.cs:{1}", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, message), parameters);
		}
		#endregion
		
		/// <summary>
		/// Lets both tracks play to their end instead of repeating.
		/// </summary>
		public void DontLoop()
		{
			if (mCurrentAudioHandle != null && mCurrentAudioHandle.IsValid && mCurrentAudioHandle.IsPlaying)
			{
				mCurrentAudioHandle.StopLooping();
			}
			if (mCrossingToAudioHandle != null && mCrossingToAudioHandle.IsValid && mCrossingToAudioHandle.IsPlaying)
			{
				mCrossingToAudioHandle.StopLooping();
			}
		}

		public void PlayMusic(string clipPath)
		{
			// The overload stops again before starting the track at full volume.
			Stop();
			PlayMusic(clipPath, 1f);
		}

		public IAudioHandle FadeInMusic(string clipPath, float targetVolume, float fadeInDuration)
		{
			Stop();

			mCurrentAudioHandle = SoundManager.PlaySound(clipPath, new AudioMixer(AudioChannel.ChannelType.Music) {Loop = true});
			if (mCurrentAudioHandle == null)
			{
				LogWarning("Could not play music {0}", clipPath);
				return null;
			}
			// Starting at 0 before the lerp avoids a burst at the mixer's default volume; a failed
			// load returns null above.
			mCurrentAudioHandle.SetVolume(0f);
			mCurrentAudioHandle.StartLerp(targetVolume, fadeInDuration);
			return mCurrentAudioHandle;
		}

		public void PlayMusic(string clipPath, float volume)
		{
			Stop();

			mCurrentAudioHandle = SoundManager.PlaySound(clipPath, new AudioMixer(AudioChannel.ChannelType.Music) { Loop = true, Volume = volume });
		}

		public void CrossFadeTo(string clipPath, float duration)
		{
			CrossFadeTo(clipPath, duration, 1f);
		}

		public IAudioHandle CrossFadeTo(string clipPath, float duration, float targetVolume)
		{
			// A crossfade still in progress is finished at once, so only two tracks are ever
			// tracked.
			if (mCrossingToAudioHandle != null)
			{
				LerpDone();
			}
			mCrossingToAudioHandle = SoundManager.PlaySound(clipPath, new AudioMixer(AudioChannel.ChannelType.Music) { Loop = true, Volume = 0 });
			if (mCrossingToAudioHandle == null)
			{
				LogWarning("Could not play music {0}", clipPath);
				return null;
			}

			if (mCurrentAudioHandle != null && mCurrentAudioHandle.IsValid)
			{
				mCurrentAudioHandle.StartLerp(0, duration);
			}
			// LerpDone runs when the incoming fade ends, making that track the current one.
			mCrossingToAudioHandle.StartLerp(targetVolume, duration, LerpDone);
			return mCrossingToAudioHandle;
		}

		private void LerpDone()
		{
			// Returns when a previous call has already promoted the track.
			if (mCrossingToAudioHandle == null)
			{
				return;
			}
			if (mCurrentAudioHandle != null)
			{
				mCurrentAudioHandle.Stop();
			}
			mCurrentAudioHandle = mCrossingToAudioHandle;
			mCrossingToAudioHandle = null;
		}

		public void Stop()
		{
			if (mCurrentAudioHandle != null && mCurrentAudioHandle.IsValid)
			{
				mCurrentAudioHandle.Stop();
			}
			if (mCrossingToAudioHandle != null && mCrossingToAudioHandle.IsValid)
			{
				mCrossingToAudioHandle.Stop();
			}
		}

		public void FadeOut(float fadeOutDuration)
		{
			if (mCurrentAudioHandle != null)
			{
				// Both lerps use Stop as their callback, and Stop stops both handles, so whichever
				// fade finishes first silences both tracks.
				mCurrentAudioHandle.StartLerp(0, fadeOutDuration, Stop);
			}
			if (mCrossingToAudioHandle != null)
			{
				mCrossingToAudioHandle.StartLerp(0, fadeOutDuration, Stop);
			}
		}

		public void StartMenuMusic()
		{
			// Fades in to volume 0.3 over a duration of 1.
			FadeInMusic("Sound/Music/Music_Menu_0000", .3f, 1f);
		}
	}
}
