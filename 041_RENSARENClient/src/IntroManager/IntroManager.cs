using System;
using System.Collections.Generic;
using Dalvevio.Audio;
using Dalvevio.Audio.Parameters;
using static Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters;
using JetBrains.Annotations;
using RENSAREN.Client.SplashScreen;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace RENSAREN.Client.IntroManager
{
    /// <inheritdoc />
    public class IntroManager : MonoBehaviour
    {
        public bool IntroFinished { get; private set; }
        [UsedImplicitly] public List<SplashScreenEntry> Entries = new List<SplashScreenEntry>();
        [UsedImplicitly] public RawImage IntroVideo;
        [UsedImplicitly] public VideoPlayer VideoPlayer;
        [UsedImplicitly] public bool LastEntryStays = false;
        [UsedImplicitly] public CampaignStarter CampaignStarter;

        [UsedImplicitly] public GameObject AudioListenerPrefab;

        private float mElapsedTime = 0f;
        private float mDuration = float.MaxValue;
        private bool mCurrentIsSkippable = false;
        private int mCurrentScreen = -1;
        private RenderTexture mVideoRenderTexture;

        private IAudioEngine mAudioEngine;

        /// <summary>
        /// Sentinel meaning no audio event is playing. StopCurrentAudioEvent and TriggerAudioEvent
        /// both compare against it.
        /// </summary>
        private const uint INVALID_AUDIOEVENT_ID = 2932040671;

        private string mCurrentAudioEventName;
        private uint mCurrentPlayingAudioEventId = INVALID_AUDIOEVENT_ID;

        private GameObject mCurrentCreatedPrefab;

        public Action OnIntroFinished;

        // Start is called before the first frame update
        private void Start()
        {
            // Sized to the current screen resolution with a 16-bit depth buffer. OnDestroy
            // releases and destroys it.
            mVideoRenderTexture = new RenderTexture(Screen.currentResolution.width, Screen.currentResolution.height, 16,
                RenderTextureFormat.ARGB32)
            {
                name = "VideoRenderTexture"
            };
            IntroVideo.texture = mVideoRenderTexture;
            VideoPlayer.targetTexture = mVideoRenderTexture;

            // Subscribed before SetNextIntro so the first entry's Prepare completion is not
            // missed.
            VideoPlayer.prepareCompleted += OnPrepareIntroComplete;

            mAudioEngine = new AudioEngine();
            mAudioEngine.Load("Cutscenes");

            // With no entries the intro finishes at once. It returns before SetNextIntro, so no
            // main-menu audio state is pushed and the campaign is not started here.
            if (Entries.Count == 0)
            {
                IntroFinished = true;
                OnIntroFinished?.Invoke();
                return;
            }

            SetNextIntro();
        }

        private void OnDestroy()
        {
            mAudioEngine.Unload("Cutscenes");
            mVideoRenderTexture.Release();
            Destroy(mVideoRenderTexture);
        }

        // Update is called once per frame
        private void Update()
        {
            if (IntroFinished) return;

            mElapsedTime += Time.deltaTime;

            // Reaching the last entry marks the intro finished while its video keeps playing. From
            // then on Update returns early, so no further entry or campaign start follows from
            // here.
            if (LastEntryStays)
            {
                if (mCurrentScreen == Entries.Count - 1)
                {
                    IntroFinished = true;
                    OnIntroFinished?.Invoke();
                    return;
                }
            }

            // mDuration starts at float.MaxValue, so nothing times out before a clip is assigned.
            // A key press skips only entries marked skippable.
            var timeOver = mElapsedTime >= mDuration;
            var currentSkippable = mCurrentIsSkippable && Input.anyKeyDown;
            if (!timeOver && !currentSkippable) return;

            SetNextIntro();
        }

        private void SetNextIntro()
        {
            // mCurrentScreen starts at -1, so the first call shows entry 0.
            mCurrentScreen++;

            // Past the last entry the intro stops audio, hides the video, notifies listeners,
            // switches the audio state to the main menu and starts the campaign.
            if (mCurrentScreen >= Entries.Count)
            {
                StopCurrentAudioEvent();
                IntroVideo.gameObject.SetActive(false);
                if (mCurrentCreatedPrefab != null)
                {
                    Destroy(mCurrentCreatedPrefab);
                }

                IntroFinished = true;
                OnIntroFinished?.Invoke();

                mAudioEngine?.Push(global, GlobalState.menu);
                RENSAREN.Core.Compatibility.Logging.Logger.Default.Info($"{nameof(IntroManager)}.{nameof(SetNextIntro)}(): Starting campaign after last intro video.");
                CampaignStarter?.StartCampaign();
                return;
            }

            var entry = Entries[mCurrentScreen];
            var entryType = entry.Type;
            switch (entryType)
            {
                case SplashScreenEntry.SplashScreenType.Video:
                    VideoSplashScreen(entry);
                    break;
            }

            mElapsedTime = 0;
            mCurrentIsSkippable = entry.IsSkippable;
        }

        private void VideoSplashScreen(SplashScreenEntry screenEntry)
        {
            VideoPlayer.Stop();

            StopCurrentAudioEvent();

            mCurrentAudioEventName = screenEntry.AudioEventName;

            mElapsedTime = 0;
            // This is set again in OnPrepareIntroComplete, where the timer restarts, so
            // preparation time is not counted against the clip.
            mDuration = (float)screenEntry.VideoClip.length;

            VideoPlayer.clip = screenEntry.VideoClip;
            VideoPlayer.Prepare();

            mAudioEngine?.Push(global, GlobalState.cutscene);
        }

        private void StopCurrentAudioEvent()
        {
            if (mCurrentPlayingAudioEventId != INVALID_AUDIOEVENT_ID)
            {
                mAudioEngine?.StopPlayingEvent(mCurrentPlayingAudioEventId);
            }
        }

        private void IntroIsFinished(VideoPlayer source)
        {
            SetNextIntro();
        }

        private void OnPrepareIntroComplete(VideoPlayer source)
        {
            // Restarting here makes timing run from actual playback. A 10 s clip that takes 2 s to
            // prepare still shows for 10 s.
            mElapsedTime = 0;
            IntroVideo.gameObject.SetActive(true);
            if (mCurrentCreatedPrefab != null)
            {
                Destroy(mCurrentCreatedPrefab);
            }

            mDuration = (float)source.clip.length;
            VideoPlayer.Play();

            TriggerAudioEvent();
        }

        private void TriggerAudioEvent()
        {
            // The id is reset first, so an entry without an event name leaves nothing to stop
            // later.
            mCurrentPlayingAudioEventId = INVALID_AUDIOEVENT_ID;
            // No new audio starts once the intro has finished, even if a preparation completes
            // afterwards.
            if (mAudioEngine != null && !string.IsNullOrEmpty(mCurrentAudioEventName) && !IntroFinished)
            {
                var globalEvent = new AudioGlobalEvent(mCurrentAudioEventName);
                mCurrentPlayingAudioEventId = mAudioEngine.Trigger(globalEvent);
            }
        }
    }
}
