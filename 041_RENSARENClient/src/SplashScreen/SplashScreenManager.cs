/*
 * Plays a configured sequence of image, video or prefab splash screens, each with an optional
 * audio event, then reports completion. Update advances to the next entry when its duration
 * elapses or when a skippable entry sees any key press. SetNextSplashScreen dispatches on entry
 * type, and each handler stops the previous video, audio and prefab. Video entries start only when
 * preparation finishes in OnPrepareVideoComplete.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Audio;
using Dalvevio.Audio.Parameters;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using RENSAREN.UnityCommons.Inspectors;
using Dalvevio.Unity.Utilities;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using JetBrains.Annotations;

namespace RENSAREN.Client.SplashScreen
{
	[Serializable]
	public class SplashScreenEntry
	{
		[UsedImplicitly]
		public SplashScreenType Type;
		[UsedImplicitly]
		public bool IsSkippable;
		[UsedImplicitly]
		public float Duration;
		[UsedImplicitly]
		public Sprite Image;
		[UsedImplicitly]
		public VideoClip VideoClip;
		[UsedImplicitly]
		[AudioParameterField(typeof(AudioParameters))]
		public string AudioEventName;
		[UsedImplicitly]
		public GameObject Prefab;

		// convenience for inspector readability
		public enum SplashScreenType
		{
			Image,
			Video,
			Prefab
		}
	}

	public class SplashScreenManager : MonoBehaviour
	{
		/// <summary>
		/// Sentinel for no playing audio event; StopCurrentAudioEvent does nothing while the id
		/// equals it.
		/// </summary>
		private const uint INVALID_AUDIOEVENT_ID = 0xAEC363DF;
		[HideInInspector, UsedImplicitly]
		public List<SplashScreenEntry> Entries = new List<SplashScreenEntry>();

		[UsedImplicitly]
		public Image SplashImage;
		[UsedImplicitly]
		public RawImage SplashVideo;
		[UsedImplicitly]
		public VideoPlayer VideoPlayer;
		[UsedImplicitly]
		public bool LastEntryStays;
		[UsedImplicitly]
		public GameObject AudioListenerPrefab;

		public bool SplashScreenFinished { get; private set; }
		public Action OnSplashScreenFinished;

		private float mElapsedTime;
		/// <summary>
		/// float.MaxValue keeps Update from advancing on time before an entry sets a real duration.
		/// </summary>
		private float mDuration = float.MaxValue;
		private int mCurrentScreen = -1;
		private bool mCurrentIsSkippable;
		private RenderTexture mVideoRenderTexture;
		private IAudioEngine mAudioEngine;
		private string mCurrentAudioEventName;
		private uint mCurrentPlayingAudioEventId = INVALID_AUDIOEVENT_ID;
		private GameObject mCurrentCreatedPrefab;

		/// <summary>
		/// Creates a render texture at the current screen resolution, used both as the video
		/// player's target and as the RawImage's source.
		/// </summary>
		private void Start()
		{
			//the splashscreen is the first scene to be run so we have to create the RendertTexture
			mVideoRenderTexture = new RenderTexture(Screen.currentResolution.width, Screen.currentResolution.height, 16, RenderTextureFormat.ARGB32)
			{
				name = "VideoRenderTexture",
			};
			SplashVideo.texture = mVideoRenderTexture;
			VideoPlayer.targetTexture = mVideoRenderTexture;
			VideoPlayer.prepareCompleted += OnPrepareVideoComplete;

			mAudioEngine = new AudioEngine();
			mAudioEngine.Load("Cutscenes");
			mAudioEngine.Load("MainTheme");

			// With no entries the sequence finishes at once, including the level load and title
			// theme.
			if (Entries.Count == 0)
			{
				DoSplashScreenFinished();
			}
			else
			{
				SetNextSplashScreen();
			}

			if (AudioListenerPrefab != null)
			{
				var audioListenerInstance = Instantiate(AudioListenerPrefab);
			}
		}

		/// <summary>
		/// Marks the sequence done, triggers a LoadLevel component on this object if present,
		/// invokes the callback, then starts the title theme.
		/// </summary>
		private void DoSplashScreenFinished()
		{
			SplashScreenFinished = true;
			GetComponent<LoadLevel>()?.Trigger();
			OnSplashScreenFinished?.Invoke();
			mAudioEngine.Trigger(AudioParameters.Music.play_music_titletheme);
		}

		private void OnDestroy()
		{
			if (mVideoRenderTexture != null)
			{
				mVideoRenderTexture.Release();
				Destroy(mVideoRenderTexture);
			}
		}

		private void Update()
		{
			if (SplashScreenFinished)
				return;

			mElapsedTime += Time.deltaTime;

			// Once the last entry is shown with LastEntryStays, the next frame finishes without
			// hiding it and later Updates return early, so it stays on screen.
			if (LastEntryStays && mCurrentScreen == Entries.Count - 1)
			{
				DoSplashScreenFinished();
			}
			else if (mElapsedTime >= mDuration || (mCurrentIsSkippable && Input.anyKeyDown))
			{
				// E.g. a non-skippable entry with Duration 3 advances once summed frame times
				// reach 3 seconds.
				SetNextSplashScreen();
			}
		}

		private void SetNextSplashScreen()
		{
			mCurrentScreen++;
			// Past the last entry, everything shown is torn down; unlike DoSplashScreenFinished,
			// this path neither triggers LoadLevel nor plays the title theme.
			if (mCurrentScreen >= Entries.Count)
			{
				StopCurrentAudioEvent();
				SplashVideo.gameObject.SetActive(false);
				SplashImage.gameObject.SetActive(false);
				if (mCurrentCreatedPrefab != null)
				{
					Destroy(mCurrentCreatedPrefab);
				}

				SplashScreenFinished = true;
				OnSplashScreenFinished?.Invoke();
			}
			else
			{
				var entry = Entries[mCurrentScreen];
				switch (entry.Type)
				{
					case SplashScreenEntry.SplashScreenType.Image:
						ImageSplashScreen(entry);
						break;
					case SplashScreenEntry.SplashScreenType.Video:
						VideoSplashScreen(entry);
						break;
					case SplashScreenEntry.SplashScreenType.Prefab:
						PrefabSplashScreen(entry);
						break;
				}

				mElapsedTime = 0;
				mCurrentIsSkippable = entry.IsSkippable;
			}
		}

		private void ImageSplashScreen(SplashScreenEntry screenEntry)
		{
			VideoPlayer.Stop();
			StopCurrentAudioEvent();
			SplashVideo.gameObject.SetActive(false);
			if (mCurrentCreatedPrefab != null)
			{
				Destroy(mCurrentCreatedPrefab);
			}

			mCurrentAudioEventName = screenEntry.AudioEventName;
			SplashImage.sprite = screenEntry.Image;
			SplashImage.gameObject.SetActive(true);
			mDuration = screenEntry.Duration;
			mElapsedTime = 0;
			TriggerAudioEvent();
		}

		/// <summary>
		/// Only prepares the clip; the previous image or prefab stays visible and the audio waits
		/// until OnPrepareVideoComplete.
		/// </summary>
		private void VideoSplashScreen(SplashScreenEntry screenEntry)
		{
			VideoPlayer.Stop();
			StopCurrentAudioEvent();
			mCurrentAudioEventName = screenEntry.AudioEventName;
			mElapsedTime = 0;
			mDuration = (float) screenEntry.VideoClip.length;
			VideoPlayer.clip = screenEntry.VideoClip;
			VideoPlayer.Prepare();
		}

		private void PrefabSplashScreen(SplashScreenEntry screenEntry)
		{
			// The new instance exists before the old one is destroyed; worldPositionStays false
			// keeps its local layout under this object.
			var go = Instantiate(screenEntry.Prefab);
			go.transform.SetParent(transform, false);

			StopCurrentAudioEvent();
			VideoPlayer.Stop();
			SplashImage.gameObject.SetActive(false);
			SplashVideo.gameObject.SetActive(false);
			if (mCurrentCreatedPrefab != null)
			{
				Destroy(mCurrentCreatedPrefab);
			}

			mCurrentAudioEventName = screenEntry.AudioEventName;
			mCurrentCreatedPrefab = go;
			mCurrentCreatedPrefab.SetActive(true);
			mDuration = screenEntry.Duration;
			mElapsedTime = 0;

			TriggerAudioEvent();
		}

		private void StopCurrentAudioEvent()
		{
			// The id is not cleared here; TriggerAudioEvent overwrites it for the next entry.
			if (mCurrentPlayingAudioEventId != INVALID_AUDIOEVENT_ID)
			{
				mAudioEngine?.StopPlayingEvent(mCurrentPlayingAudioEventId);
			}
		}

		private void VideoFinished(VideoPlayer source)
		{
			SetNextSplashScreen();
		}

		private void OnPrepareVideoComplete(VideoPlayer source)
		{
			// Otherwise swaps to the video surface and resets the timer so the clip length counts
			// from the start of playback.
			if (!source.isPlaying)
			{
				mElapsedTime = 0;
				SplashVideo.gameObject.SetActive(true);
				SplashImage.gameObject.SetActive(false);
				if (mCurrentCreatedPrefab != null)
				{
					Destroy(mCurrentCreatedPrefab);
				}

				mDuration = (float) source.clip.length;
				VideoPlayer.Play();
				TriggerAudioEvent();
			}
		}

		private void TriggerAudioEvent()
		{
			// Reset first, so an entry without an audio event leaves no id for the next stop.
			mCurrentPlayingAudioEventId = INVALID_AUDIOEVENT_ID;
			if (mAudioEngine != null && !string.IsNullOrEmpty(mCurrentAudioEventName))
			{
				var audioEvent = new AudioGlobalEvent(mCurrentAudioEventName);
				mCurrentPlayingAudioEventId = mAudioEngine.Trigger(audioEvent);
			}
		}
	}
}
