/*
 * Plays the crowd. Start begins two looping crowd beds at volume zero, fades them in, and cheers
 * once. The excitement level sets the loud bed's volume through a 2-second lerp, clamped between
 * MinExcitementLevel and 1, and copies the value to a debug component in the scene. Cheers and
 * boos pick a random clip that differs from the last one of the same kind. The endless variants
 * pass themselves as the playback callback until StopEndless or Silence sets mShutUp. Once the
 * murmur fade-in ends, Update swings the ambience channel and the murmur bed in opposite
 * directions along a sine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.AudioController;
using UnityEngine;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;

namespace Dalvevio.Unity.Audio
{
	/// <summary>
	/// Scene component that carries the latest excitement value, kept as a public field so Unity
	/// shows it in the Inspector.
	/// </summary>
	public class AudienceDebugInfoObject : MonoBehaviour
	{
		public float ExcitementLevel;
	}

	public class Audience : IUpdatableSystem
	{
		/// <summary>
		/// Read once, when the Audience is constructed; Update writes the sine volume to this
		/// channel.
		/// </summary>
		private readonly IAudioChannel mAmbienceChannel = DefaultAudioControllerFactory.GetController().GetAudioChannel(AudioChannel.ChannelType.Ambience);
		/// <summary>
		/// Every one-shot and looping reaction handle is added here so that Silence can stop
		/// whichever ones are still playing.
		/// </summary>
		private readonly List<IAudioHandle> mPlayingAudioHandles = new List<IAudioHandle>();

		/// <summary>
		/// Used as radians per second of Time.time, so one full swell takes 2π/0.35 ≈ 18 seconds.
		/// </summary>
		private const float SINE_INTERVAL = 0.35f;
		private IAudioHandle mStateMurmur;
		private IAudioHandle mStateLoud;
		private float mExcitementLevel = 0;
		/// <summary>
		/// Path of the previous cheer, excluded from the next pick; mLastBoo does the same for
		/// boos.
		/// </summary>
		private string mLastCheer = null;
		private string mLastBoo = null;
		/// <summary>
		/// Switched on only by the murmur fade-in's completion callback, so the sine never runs if
		/// the murmur clip failed to load.
		/// </summary>
		private bool mEnableSine;
		/// <summary>
		/// Set by StopEndless and Silence and never cleared here, so endless chains cannot be
		/// restarted afterwards.
		/// </summary>
		private bool mShutUp;
		private GameObject mDebugObject;
		private AudienceDebugInfoObject mAudienceInfo;
		private float mMinExcitementLevel;

		/// <summary>
		/// Setting the minimum re-clamps the current level at once, e.g. level 0.2 with a new
		/// minimum of 0.4 becomes 0.4 and the loud bed fades toward 0.4.
		/// </summary>
		public float MinExcitementLevel
		{
			get
			{
				return mMinExcitementLevel;
			}
			set
			{
				mMinExcitementLevel = value;
				ChangeExcitementLevel();
			}
		}

		public float Excitementlevel
		{
			get
			{
				return mExcitementLevel;
			}
			set
			{
				SetExcitementLevel(value);
			}
		}

		/// <summary>
		/// Call Start before any excitement change, because ChangeExcitementLevel uses mStateLoud
		/// and mAudienceInfo, which only InitStates and InitDebugObject assign.
		/// </summary>
		public void Start()
		{
			InitDebugObject();
			InitStates();
			StartMurmur();
			HappyThatTheGameStarts();
		}

		/// <summary>
		/// The loud bed swells to 0.5 over a duration of 5, and its completion callback then fades
		/// it back to 0 over 10.
		/// </summary>
		private void HappyThatTheGameStarts()
		{

            Cheer();
			if (mStateLoud != null && mStateLoud.IsValid)
			{
				mStateLoud.StartLerp(.5f, 5, () =>
				{
					mStateLoud.StartLerp(0, 10);
				});
			}
		}

		private void InitDebugObject()
		{
			// Reuses an existing "_Info" root so that repeated Starts group their debug objects
			// under one parent.
			GameObject info = GameObject.Find("_Info") ?? new GameObject("_Info");

			mDebugObject = new GameObject("AudienceInfo");
			mDebugObject.transform.parent = info.transform;

			mAudienceInfo = mDebugObject.AddComponent<AudienceDebugInfoObject>();
		}

		private void UpdateDebugInfoObject(float excitementLevel)
		{
			mAudienceInfo.ExcitementLevel = excitementLevel;
		}

		private void InitStates()
		{
			// Both beds loop and start silent, so all later volume changes come from lerps and
			// SetVolume.
			mStateMurmur = SoundManager.PlaySound("Sound/Crowd/Ambience_Crowd_Base_Low_0002", new AudioMixer(AudioChannel.ChannelType.Effects) { Loop = true, Volume = 0 });
			mStateLoud = SoundManager.PlaySound("Sound/Crowd/Ambience_Crowd_Base_High_0001", new AudioMixer(AudioChannel.ChannelType.Effects) { Loop = true, Volume = 0 });
		}

		private void StartMurmur()
		{
			if (mStateMurmur != null && mStateMurmur.IsValid)
			{
				mStateMurmur.StartLerp(.5f, 2, () =>
				{
					mEnableSine = true;
				});
			}
		}

		/// <summary>
		/// The level is clamped twice. For example, Bored at 0.3 with a minimum of 0.2 gives 0.1,
		/// Clamp01 keeps 0.1, and ChangeExcitementLevel raises it to 0.2.
		/// </summary>
		private void SetExcitementLevel(float level)
		{
			mExcitementLevel = Mathf.Clamp01(level);
			ChangeExcitementLevel();
		}

		private void ChangeExcitementLevel()
		{
			mExcitementLevel = Mathf.Clamp(mExcitementLevel, MinExcitementLevel, 1);
			mStateLoud.StartLerp(mExcitementLevel, 2);
			UpdateDebugInfoObject(mExcitementLevel);
		}

		public void React(bool isOwn)
		{
			// Own events make the crowd wince; any other event makes it cheer.
			if (isOwn)
			{
				Wince();
			}
			else
			{
				Cheer();
			}
		}

		public void EndlessMixedReaction()
		{
			if (!mShutUp)
			{
				// Passing itself as the callback makes each finished play start another, until
				// mShutUp is set.
				MixedReaction(EndlessMixedReaction);
			}
		}

		public void MixedReaction()
		{
			MixedReaction(() => { });
		}

		public void MixedReaction(Action callback)
		{
			mPlayingAudioHandles.Add(SoundManager.PlaySound("Sound/Crowd/Ambience_Crowd_Boo_03_0001", AudioChannel.ChannelType.Effects, callback));
		}

		public void Wince()
		{
			mPlayingAudioHandles.Add(SoundManager.PlaySound("Sound/Crowd/Ambience_Crowd_Boo_02_0001", AudioChannel.ChannelType.Effects));
		}

		public void Bored()
		{
            // Goes through the property setter, so clamping, the lerp and the debug update all
            // apply.
            Excitementlevel -= 0.2f;
		}

		public void Boo()
		{
			Boo(() => { });
		}

		public void Boo(Action callback)
		{
			string[] paths = { "Sound/Crowd/Ambience_Crowd_Boo_01_0001", "Sound/Crowd/Ambience_Crowd_Boo_04_0001" };
			mLastBoo = PlayRandomWithoutRepeat(paths, mLastBoo, callback);
		}

		private void LoopingBoo(Action callback)
		{
			mPlayingAudioHandles.Add(SoundManager.PlaySound("Sound/Crowd/Ambience_Crowd_Boo_04_Looping_0000", AudioChannel.ChannelType.Effects, callback));
		}

		public void EndlessBoo()
		{
			if (!mShutUp)
			{
				LoopingBoo(EndlessBoo);
			}
		}

		/// <summary>
		/// Works on a copy so the caller's array stays intact. For example, with four cheers where
		/// the last was Cheer_02, the pick comes from the other three; the chosen path is returned
		/// for the caller to store.
		/// </summary>
		private string PlayRandomWithoutRepeat(IEnumerable<string> clipPathsToPickFrom, string lastPlayedClipOfThisType, Action callback)
		{
			var enumerable = new List<string>(clipPathsToPickFrom);
			if (!String.IsNullOrEmpty(lastPlayedClipOfThisType))
			{
				enumerable.Remove(lastPlayedClipOfThisType);
			}
			// Unity's integer Random.Range excludes its upper bound, so the index always falls
			// inside the list.
			string path = enumerable[UnityEngine.Random.Range(0, enumerable.Count)];

			mPlayingAudioHandles.Add(SoundManager.PlaySound(path, AudioChannel.ChannelType.Effects, callback));
			return path;
		}

		public void StopEndless()
		{
			mShutUp = true;
		}

		public void EndlessCheer()
		{
			if (!mShutUp)
			{
				Cheer(EndlessCheer);
			}
		}

		public void Cheer()
		{
			Cheer(() => { });
		}

		public void Cheer(Action callback)
		{
			string[] paths = { "Sound/Crowd/Ambience_Crowd_Cheer_01_0001", "Sound/Crowd/Ambience_Crowd_Cheer_02_0001", "Sound/Crowd/Ambience_Crowd_Cheer_03_0001", "Sound/Crowd/Ambience_Crowd_Cheer_04_0001" };
			mLastCheer = PlayRandomWithoutRepeat(paths, mLastCheer, callback);
		}

		/// <summary>
		/// Sets mShutUp first so endless chains do not restart from callbacks, then filters to
		/// handles that are non-null, valid and playing and stops each through Apply.
		/// </summary>
		public void Silence()
		{
			mShutUp = true;
            mPlayingAudioHandles
                .Where(h => h != null && h.IsValid && h.IsPlaying)
                .Apply(h => h.Stop());

			if (mStateMurmur != null && mStateMurmur.IsValid)
			{
                mStateMurmur.Stop();
			}
			if (mStateLoud != null && mStateLoud.IsValid)
			{
				mStateLoud.Stop();
			}
		}

		/// <summary>
		/// Ignores delta and reads Time.time, so the swell follows global time rather than how
		/// often Update is called.
		/// </summary>
		public void Update(IDeltaTime delta)
		{
			if (mEnableSine)
			{
				// value maps the sine into 0..1, while the murmur gets its inverse clamped to
				// 0.25..0.5. At sine 1, ambience is 1 and murmur 0.25; at sine −1, ambience is 0
				// and murmur 0.5.
				float value = ((Mathf.Sin(Time.time * SINE_INTERVAL) + 1f) / 2f);
				float ivValue = 1f - value;
				ivValue = Mathf.Clamp(ivValue, .25f, .5f);
				if (mAmbienceChannel != null)
				{
					mAmbienceChannel.SetChannelVolume(value);
				}

				if (mStateMurmur != null && mStateMurmur.IsValid)
				{
					mStateMurmur.SetVolume(ivValue);
				}
			}
		}
	}
}
