/*
 * Collects commentator clip requests while nothing is playing. Every 0.3 seconds of fixed time it
 * chooses one: highest group priority first, then highest priority inside that group, random among
 * exact ties. Every other request is discarded. The chosen clip is played on the same tick through
 * an Effects mixer. Requests arriving while a clip plays are dropped, and ShutUp or Stop clear the
 * queue and stop the current clip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.AudioController;
using UnityEngine;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Definitions;

namespace Dalvevio.Unity.Audio
{
	/// <summary>
	/// GroupPriority is compared before Priority; Clip may be null when a path failed to load.
	/// </summary>
	public class LoadedCommentatorPriorityClip
	{
		public AudioClip Clip;
		public readonly int Priority;
		public readonly int GroupPriority;

		public LoadedCommentatorPriorityClip(AudioClip clip, int groupPriority, int priority)
		{
			Clip = clip;
			Priority = priority;
			GroupPriority = groupPriority;
		}

		public override string ToString()
		{
			var name = Clip != null ? Clip.name : "isNull";
			return string.Format("{0}({1},{2})", name, GroupPriority, Priority);
		}
	}

	/// <summary>
	/// Checks for new soung requests and plays the collected ones every 0.3 seconds.
	/// If there is more than one sound in the queue the highest order and highest priority is used and then all others are deleted from the queue.
	/// </summary>
	public class Commentator : IUpdatableSystem, IAudioStoppable 
	{
		/// <summary>
		/// Requests gathered between ticks; cleared every time a winner is chosen.
		/// </summary>
		private readonly List<LoadedCommentatorPriorityClip> mIncomingAudioClips = new List<LoadedCommentatorPriorityClip>();

		private IAudioHandle mCurrentAudioHandle;
		private AudioClip mCurrentAudioClip;
		private readonly IAudioController mAudioController = DefaultAudioControllerFactory.GetController();
		private readonly AudioMixer mCommentatorMixer = new AudioMixer(AudioChannel.ChannelType.Effects);
		/// <summary>
		/// Countdown in seconds to the next selection tick, refilled to CLIP_COLLECT_TIME.
		/// </summary>
		private float mNextUpdateIn = CLIP_COLLECT_TIME;
		private const float CLIP_COLLECT_TIME = .3f;

		#region Logging

		/// <summary>
		/// This method will only be called if the symbol conditional is defined
		/// </summary>
		/// <param name="message">The warning message to write.</param>
		/// <param name="parameters">Parameters (if any) to format the message with.</param>
		[System.Diagnostics.Conditional("VERBOSE")]
		private static void LogWarning(string message, params object[] parameters)
		{
			// Prefixes the message with the declaring type's name, here "Commentator".
			Logger.Warning(string.Format("{0}.cs:{1}", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, message), parameters);
		}
		#endregion

		#region Interface

		public void Speak(AudioClip clip, int groupPriority, int priority)
		{
			Speak(new LoadedCommentatorPriorityClip(clip, groupPriority, priority));
		}

		public void Speak(CommentatorPriorityClip clip)
		{
			// Loads the clip by path before queuing; a failed load queues a null clip, which
			// ProcessQueue then skips.
			Speak(new LoadedCommentatorPriorityClip(SoundManager.LoadAudioClip(clip.ClipPath), clip.GroupPriority, clip.Priority));
		}

		public void Speak(LoadedCommentatorPriorityClip clip)
		{
			// While a clip is still playing, new requests are ignored rather than queued for
			// later.
			if (mCurrentAudioHandle != null && !mCurrentAudioHandle.IsFinished)
			{
				return;
			}

			mIncomingAudioClips.Add(clip);
		}

		public void SpeakRandom(params LoadedCommentatorPriorityClip[] clips)
		{
			Speak(clips[UnityEngine.Random.Range(0, clips.Length)]);
		}
		public void SpeakRandom(params CommentatorPriorityClip[] clips)
		{
			Speak(clips[UnityEngine.Random.Range(0, clips.Length)]);
		}

		#endregion

		#region Implementation

		private void ProcessQueue()
		{
			if (mCurrentAudioClip == null || (mCurrentAudioHandle != null && !mCurrentAudioHandle.IsFinished))
			{
				return;
			}

			mCurrentAudioHandle = mAudioController.Play(new Core.Unity.AudioClip(mCurrentAudioClip), mCommentatorMixer);
			mCurrentAudioClip = null;
		}

		public void Update(IDeltaTime delta)
		{
			// With a fixed step of about 0.0167 seconds, a tick happens roughly every 18 steps.
			// The 0.001 margin absorbs float error in the repeated subtraction.
			mNextUpdateIn -= delta.FixedDeltaTime;
			if (mNextUpdateIn > .001f)
			{
				return;
			}
			mNextUpdateIn = CLIP_COLLECT_TIME;

			if (mCurrentAudioHandle != null && !mCurrentAudioHandle.IsFinished)
			{
				return;
			}

			ProcessList();
			ProcessQueue();
		}

		private void ProcessList()
		{
			if (!mIncomingAudioClips.Any())
			{
				return;
			}

			// Example: requests (group 2, prio 1), (2, 3), (1, 9) give maxGroupPrio 2, then
			// maxPrio 3, so only (2, 3) remains and it wins despite the 9.
			int maxGroupPrio = mIncomingAudioClips.MaxAotCompatible(a => a.GroupPriority);


			var clipsInGroup = mIncomingAudioClips.Where(c => c.GroupPriority == maxGroupPrio).ToList();
			int maxPrio = clipsInGroup.MaxAotCompatible(c => c.Priority);

			var clipsWithPrio = clipsInGroup.Where(c => c.Priority == maxPrio).ToList();

			LoadedCommentatorPriorityClip soundToPlay;
			if(clipsWithPrio.Count() > 1)
			{
				var index = UnityEngine.Random.Range(0, clipsWithPrio.Count());
				soundToPlay = clipsWithPrio[index];
			}
			else
			{
				// With exactly one match, this returns the same clip that clipsWithPrio holds.
				soundToPlay = clipsInGroup.FirstOrDefaultAotCompatible(c => c.Priority == maxPrio);
			}
			
			mCurrentAudioClip = soundToPlay.Clip;

			mIncomingAudioClips.Clear();
		}

		public void ShutUp()
		{
			mIncomingAudioClips.Clear();

			// The handle is cleared so that Speak and Update treat the commentator as idle right
			// away.
			if (mCurrentAudioHandle != null)
			{
				mCurrentAudioHandle.Stop();
				mCurrentAudioHandle = null;
			}
		}
		#endregion

		public void Stop()
		{
			ShutUp();
		}
	}
}
