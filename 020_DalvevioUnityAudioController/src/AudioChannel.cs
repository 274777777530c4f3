/*
 * Groups the audio handles of one channel type and advances them once per Update call: handles
 * wait in a delayed list until ready, play in the playing list, and for a volume lerp they pass
 * through a waiting list into the lerping list and then back to playing. The channel's own volume
 * is multiplied by a duck modifier that fades between two values over time. Volume changes are
 * only flagged here and are applied to the playing and delayed handles at the end of the next
 * Update. A finalizer destroys any handles still held in the four lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dalvevio.Core.Compatibility.Functional;
using UnityEngine;

namespace Dalvevio.Unity.AudioController
{
    public class AudioChannel : IAudioChannel
    {
        public enum ChannelType
        {
            Music,
            Effects,
            Commentator,
            UserInterface,
            Ambience,
            AdaptiveSound
        }

        /// <summary>
        /// Filled by the static constructor in enum declaration order; AudioController builds
        /// exactly one channel per entry.
        /// </summary>
        public static readonly List<ChannelType> ChannelTypes;
        /// <summary>
        /// Channel volume before ducking, kept in [0,1] by the Volume setter.
        /// </summary>
        private float mVolume;
        private readonly List<ListOfAudioHandles> mAllLists;
        private readonly ListOfAudioHandles mLerpingAudioHandles;
        /// <summary>
        /// Staging list: handles that started a lerp are moved into mLerpingAudioHandles on the
        /// next Update.
        /// </summary>
        private readonly ListOfAudioHandles mAudioHandlesToBeLerped;

        private bool mIsLerping;
        private float mStartDuckModifier;
        private float mEndDuckModifier;
        /// <summary>
        /// Elapsed fade time in milliseconds, whereas mLerpDuration is in seconds.
        /// </summary>
        private float mRuntime;
        private float mLerpDuration;
        private bool mDoAdjustVolumes;
        /// <summary>
        /// Null when the constructing thread has no SynchronizationContext, in which case the
        /// finalizer destroys handles inline.
        /// </summary>
        private readonly SynchronizationContext mMainThreadContext;

        public AudioChannel(ChannelType audioChannelChannelType, IAudioController parentAudioController)
        {
            mMainThreadContext = SynchronizationContext.Current;
            Type = audioChannelChannelType;
            ParentAudioController = parentAudioController;
            Volume = 1.0f;
            IsMuted = false;
            PlayingAudioHandles = new ListOfAudioHandles(this);
            DelayedAudioHandles = new ListOfAudioHandles(this);
            mLerpingAudioHandles = new ListOfAudioHandles(this);
            mAudioHandlesToBeLerped = new ListOfAudioHandles(this);
            mAllLists = new List<ListOfAudioHandles>
            {
                PlayingAudioHandles,
                DelayedAudioHandles,
                mLerpingAudioHandles,
                mAudioHandlesToBeLerped
            };
        }

        static AudioChannel()
        {
            ChannelTypes = new List<ChannelType>();

            foreach (var channelType in (ChannelType[])Enum.GetValues(typeof(ChannelType)))
            {
                ChannelTypes.Add(channelType);
            }
        }

        /// <summary>
        /// Handles are destroyed on the thread that created the channel, posted from the finalizer,
        /// which runs at a time the game does not control.
        /// </summary>
        ~AudioChannel()
        {
            // The posted lambda captures this local list rather than the channel itself.
            var lists = mAllLists;
            if (mMainThreadContext != null)
            {
                mMainThreadContext.Post(_ => lists.Apply(l => l.DestroyAllHandles()), null);
            }
            else
            {
                lists.Apply(l => l.DestroyAllHandles());
            }
        }

        private float mDuckModifier = 1.0f;

        public ListOfAudioHandles PlayingAudioHandles { get; private set; }
        public ListOfAudioHandles DelayedAudioHandles { get; private set; }
        public bool IsMuted { get; set; }
        public float Volume
        {
            // Example: SetChannelVolume(1.5) stores 1.0, and with a duck modifier of 0.5 the
            // getter returns 0.5.
            get { return mVolume * mDuckModifier; }
            private set { mVolume = Mathf.Clamp01(value); }
        }

        public IAudioController ParentAudioController { get; set; }
        public ChannelType Type { get; set; }

        private void RemoveAllNullHandles()
        {
            mAllLists.Apply(l => l.RemoveNullHandles());
        }

        private void MuteAllHandles()
        {
            mAllLists.Apply(l => l.Mute());
        }

        private void UnMuteAllHandles()
        {
            mAllLists.Apply(l => l.UnMute());
        }

        private void DuckChannelVolume(TimeSpan frameDuration)
        {
            if (!mIsLerping)
            {
                return;
            }

            mRuntime += (float)frameDuration.TotalMilliseconds;

            // Example: fading from 1.0 to 0.3 over 0.2 s, after 50 ms t = 50/200 = 0.25, giving
            // 0.825. Mathf.Lerp clamps t, so a zero duration jumps straight to the end value once
            // a frame with positive duration has been added.
            mDuckModifier = Mathf.Lerp(mStartDuckModifier, mEndDuckModifier, mRuntime / (mLerpDuration * 1000.0f));

            AdjustVolumes();

            // Strictly greater, so the frame landing exactly on the duration still counts as
            // lerping and one more frame runs.
            if (mRuntime > mLerpDuration*1000.0f)
            {
                mIsLerping = false;
            }
        }

        public void SetDuckModifier(float volumeModifier, float fadeOutSeconds)
        {
            // Starts from the current modifier, so a new duck that begins mid-fade continues from
            // where that fade had reached.
            mStartDuckModifier = mDuckModifier;
            mEndDuckModifier = Mathf.Clamp01(volumeModifier);
            mIsLerping = true;
            mRuntime = 0;
            mLerpDuration = fadeOutSeconds;
        }

        public void UnDuck(float fadeInSeconds)
        {
            mStartDuckModifier = mDuckModifier;
            mEndDuckModifier = 1.0f;
            mIsLerping = true;
            mRuntime = 0;
            mLerpDuration = fadeInSeconds;
        }

        public void SetChannelVolume(float volume)
        {
            Volume = volume;
            AdjustVolumes();
        }

        public void SetMute(bool isMuted)
        {
            IsMuted = isMuted;

            if (isMuted)
            {
                MuteAllHandles();
            }
            else
            {
                UnMuteAllHandles();
            }
        }

        /// <summary>
        /// Only sets a flag; handles pick up the new volume at the end of the next Update, not at
        /// once.
        /// </summary>
        public void AdjustVolumes()
        {
            mDoAdjustVolumes = true; // defer to update
        }

        private void StartDelayedAudioHandles()
        {
            // add handles that are ready to play
            PlayingAudioHandles.AddManyAudioHandles(DelayedAudioHandles.StartAndRemoveAllReadyHandles());
        }

        public void Update(TimeSpan frameDuration)
        {
            // The order matters: finished handles leave before delayed ones are promoted, and
            // lerps that ended rejoin the playing list before new lerps are staged, so each handle
            // sits in one list per step.
            RemoveAllNullHandles();
            PlayingAudioHandles.RemoveFinishedAudioHandles();
            StartDelayedAudioHandles();
            HandleLerpedAudioHandles();
            StartLerpingWaitingAudioHandles();
            DuckChannelVolume(frameDuration);
            mLerpingAudioHandles.Lerp(frameDuration);

            if (mDoAdjustVolumes)
            {
                mDoAdjustVolumes = false;
                // Lerping handles are skipped here because Lerp sets their volume itself every
                // frame through SetVolume.
                PlayingAudioHandles.AdjustVolumes();
                DelayedAudioHandles.AdjustVolumes();
            }
        }

        /// <summary>
        /// Runs after HandleLerpedAudioHandles, so a handle whose done-callback starts another lerp
        /// enters the lerping list in the same Update.
        /// </summary>
        private void StartLerpingWaitingAudioHandles()
        {
            mLerpingAudioHandles.AddManyAudioHandles(mAudioHandlesToBeLerped.GetAudioHandles());
            mAudioHandlesToBeLerped.GetAudioHandles().Clear();
        }

        private void HandleLerpedAudioHandles()
        {
            var handles = mLerpingAudioHandles.RemovedLerpedHandles().ToList();
            PlayingAudioHandles.AddManyAudioHandles(handles);
            // Callbacks run only after the handles are back in the playing list.
            handles.Where(h => h.DoneLerpingCallback != null).Apply(h => h.DoneLerpingCallback());
        }

        public void OnAudioHandleDestroy(AudioHandle handle)
        {
            // Called from AudioHandle.Destroy; the parent link is cleared before the handle is
            // removed from every list.
            handle.ParentChannel = null;
            mAllLists.Apply(l => l.RemoveAudioHandle(handle));
        }

        public void OnStartLerp(AudioHandle audioHandle)
        {
            PlayingAudioHandles.RemoveAudioHandle(audioHandle);
            mAudioHandlesToBeLerped.AddAudioHandle(audioHandle);
        }

        public void StartAudioHandle(AudioHandle audioHandle)
        {
            // A handle that is not ready goes into the delayed list, and StartDelayedAudioHandles
            // retries it on each Update.
            if (audioHandle.IsReadyToPlay)
            {
                audioHandle.Start();
                PlayingAudioHandles.AddAudioHandle(audioHandle);
            }
            else
            {
                // will attempt to start these every frame
                DelayedAudioHandles.AddAudioHandle(audioHandle);
            }
        }
    }
}
