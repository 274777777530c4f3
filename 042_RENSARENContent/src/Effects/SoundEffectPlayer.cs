namespace RENSAREN.Content.Effects
{
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using Dalvevio.Core.Compatibility.Promises;
	using Dalvevio.Unity.Audio;
	using Dalvevio.Unity.AudioController;
	using Dalvevio.Unity.Timelines.Interfaces;
	using UnityEngine;
	using GameObject = Dalvevio.Core.Unity.GameObject;

	/// <summary>
	/// Plays every clip attached to each wrapped object and resolves a promise once
	/// ResetAndDeactivate was called and the finish count is back at zero, whichever comes last.
	/// </summary>
	public class SoundEffectPlayer
	{
		private readonly Dictionary<GameObject, List<AudioClip>> mAudioClipsByGameObjectWrapped =
			new Dictionary<GameObject, List<AudioClip>>();

		private readonly Dictionary<UnityEngine.GameObject, List<AudioClip>> mAudioClipsByGameObject;

		private readonly AudioMixer mAudioMixer;

		private readonly ITimeline mTimelineToFinishWhenDone;

		private readonly IVisualEffect mVisualEffect;

		private int mFinishCnt;

		private Promise<bool> mFinishedPlaying;

		private bool mIsFinished;

		public SoundEffectPlayer(IVisualEffect visualEffect, AudioMixer audioMixer,
			Dictionary<UnityEngine.GameObject, List<AudioClip>> audioClipsByGameObject, ITimeline timelineToFinishWhenDone)
		{
			this.mVisualEffect = visualEffect;
			this.mAudioMixer = audioMixer;
			this.mAudioClipsByGameObject = audioClipsByGameObject;
			this.mTimelineToFinishWhenDone = timelineToFinishWhenDone;
			this.WrapObjects();
		}

		[Conditional(conditionString: "VERBOSE")]
		private void LogWarning(string message)
		{
			UnityEngine.Debug.LogWarning(message: $"SoundEffectPlayer.cs:{message}");
		}

		/// <summary>
		/// Copies each clip list into the wrapped dictionary and then clears the caller's
		/// dictionary, so the same instance passed in is emptied by construction.
		/// </summary>
		private void WrapObjects()
		{
			foreach (var keyValuePair in this.mAudioClipsByGameObject)
			{
				var key = new GameObject(gameObject: keyValuePair.Key);
				var clips = keyValuePair.Value.ToList();

				this.mAudioClipsByGameObjectWrapped.Add(key: key, value: clips);
			}

			this.mAudioClipsByGameObject.Clear();
		}

		public IPromise<bool> Play()
		{
			this.mFinishedPlaying = new Promise<bool>(false);

			foreach (var keyValuePair in this.mAudioClipsByGameObjectWrapped)
			{
				foreach (var clip in keyValuePair.Value)
				{
					// Finish is called once per clip, so the count rises once per clip.
					this.mFinishCnt++;
					SoundManager.PlaySound(audioClip: clip, audioMixer: this.mAudioMixer, gameObject: keyValuePair.Key, callback: this.Finish);
				}
			}

			// A second call to Play finds the dictionary empty, starts nothing and returns a new
			// promise.
			this.mAudioClipsByGameObjectWrapped.Clear();
			return this.mFinishedPlaying;
		}

		private void Finish()
		{
			this.mFinishCnt--;

			// Clip completions that arrive before ResetAndDeactivate only decrement the count;
			// nothing is reported until that flag is set.
			if (this.mIsFinished == false)
			{
				return;
			}

			if (this.mFinishCnt != 0)
			{
				return;
			}

			// With no timeline to finish, the promise is never resolved.
			if (this.mTimelineToFinishWhenDone != null)
			{
				this.mFinishedPlaying.Set(true);
				// Only mark the effect as completed after all audio clips have played
				this.mTimelineToFinishWhenDone.EffectFinished(triggeringEffect: this.mVisualEffect);
			}
		}

		public void ResetAndDeactivate()
		{
			this.mIsFinished = true;

			// Clips that all ended before the reset only counted down; they are reported here.
			if (this.mFinishCnt == 0 && this.mFinishedPlaying != null && !this.mFinishedPlaying.HasFinished && this.mTimelineToFinishWhenDone != null)
			{
				this.mFinishedPlaying.Set(true);
				this.mTimelineToFinishWhenDone.EffectFinished(triggeringEffect: this.mVisualEffect);
			}
		}
	}
}
