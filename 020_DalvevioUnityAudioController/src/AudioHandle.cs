/*
 * Wraps one engine audio source and the mixer settings it plays with. The channel calls it to
 * start, mute, unmute and adjust volume, and a lerp changes the mixer volume frame by frame. Every
 * volume change goes through the mixer value and AdjustVolume, which multiplies in the channel and
 * master volumes and either writes the result to the source or, while muted, stores it for unmute.
 * Destroy stops the sound, lifts any ducking, detaches the handle from its channel and removes the
 * component.
 */
using System;
using Dalvevio.Core.Compatibility.Collections;
using Dalvevio.Core.Unity.Interfaces;
using UnityEngine;
using IAudioClip = Dalvevio.Core.Unity.Interfaces.IAudioClip;

namespace Dalvevio.Unity.AudioController
{
    public class AudioHandle : IAudioHandle, IAudioStoppable
    {
        /// <summary>
        /// The volume to restore on UnMute; while muted, AdjustVolume refreshes this value and
        /// leaves the source at 0.
        /// </summary>
        private float mVolumePreMute;
        private bool mIsMuted;

        private readonly Action mTellThatFinished;
        private readonly IAudioMixer mAudioMixer;
        private readonly IAudioSource mAudioSource;
        private bool mIsValid;

        private float mTargetVolume;
        private float mLerpDuration;
        private float mStartVolume;
        /// <summary>
        /// Milliseconds as an int, so each frame adds a truncated value: a 16.7 ms frame adds 16.
        /// </summary>
        private int mRunTime;
        private bool mWasLerping;
        private bool mIsLerping;

        public Action DoneLerpingCallback { get; set; }

        public bool IsPlaying { get { return IsValid && mAudioSource != null && mAudioSource.IsPlaying; } }

        public bool IsFinished { get { return mAudioSource.IsFinished; } }

        public bool IsValid
        {
            // A handle made by CreateInvalid has no source and stays invalid.
            get { return mIsValid && mAudioSource != null; }
            private set { mIsValid = value; }
        }

        public bool IsReadyToPlay
        {
            get { return IsValid && !IsPlaying && mAudioSource != null && mAudioSource.IsReadyToPlay; }
        }

        public int InstanceId { get; private set; }

        public IAudioChannel ParentChannel { get; set; }

        public bool Loop { get { return mAudioSource.Loop; } }

        public string ObjectName { get { return mAudioSource.EngineObject.name; } }

        public string AudioClipName { get { return mAudioSource.AudioClip.EngineObject.name; } }

        public bool FinishedLerping
        {
            // mWasLerping is never cleared, so after the first lerp ends this stays true whenever
            // no new lerp is running.
            get { return mWasLerping && !mIsLerping; }
        }

        public float Volume
        {
            get { return mAudioMixer.Volume; }
            set { SetVolume(value); }
        }

        public static AudioHandle CreateInvalid()
        {
            return new AudioHandle();
        }

        private AudioHandle()
        {
            IsValid = false;
        }

        public AudioHandle(IAudioMixer audioMixer, IAudioSource audioSource, IAudioChannel parentChannel)
            : this(audioMixer, audioSource, parentChannel, null)
        { }

        public AudioHandle(IAudioMixer audioMixer, IAudioSource audioSource, IAudioChannel parentChannel,
                           Action tellThatFinished)
        {
            mAudioMixer = audioMixer;
            mAudioSource = audioSource;
            // Runs first so the source takes on the mixer settings, which also makes
            // mVolumePreMute below equal to the mixer volume.
            SetAudioSourceData();
            InstanceId = mAudioSource.GetInstanceId();
            ParentChannel = parentChannel;
            mTellThatFinished = tellThatFinished;
            IsValid = true;
            mVolumePreMute = mAudioSource.Volume;
        }

        private void SetAudioSourceData()
        {
            mAudioSource.Loop = mAudioMixer.Loop;
            mAudioSource.Volume = mAudioMixer.Volume;
            mAudioSource.DopplerLevel = mAudioMixer.DopplerLevel;
            mAudioSource.MaxDistance = mAudioMixer.MaxDistance;
            mAudioSource.MinDistance = mAudioMixer.MinDistance;
            mAudioSource.PanLevel = mAudioMixer.PanLevel;
        }

        private void UnDuck()
        {
            if (mAudioMixer.ChannelDucker != null)
            {
                mAudioMixer.ChannelDucker.UnDuck();
            }
        }

        private void Duck()
        {
            if (mAudioMixer.ChannelDucker == null)
            {
                return;
            }

            // A ducker aimed at the handle's own channel is ignored, so a sound never ducks
            // itself.
            if (mAudioMixer.ChannelDucker.TargetChannel != ParentChannel.Type)
            {
                mAudioMixer.ChannelDucker.Duck();
            }
        }

        public void StopLooping()
        {
            if (mAudioSource != null)
            {
                mAudioSource.Loop = false;
            }

            mAudioMixer.Loop = false;
        }

        public void Stop()
        {
            if (!IsValid || mAudioSource == null)
            {
                return;
            }

            mAudioSource.Stop();
        }

        internal void Destroy()
        {
            // The validity guard makes a second Destroy call a no-op.
            if (!IsValid)
            {
                return;
            }

            // The callback is skipped when it is this handle's own Destroy method; Delegate
            // equality compares both target and method.
            if (mTellThatFinished != null && !mTellThatFinished.Equals(new Action(Destroy)))
            {
                mTellThatFinished();
            }

            mAudioSource.Stop();
            UnDuck();
            ParentChannel.OnAudioHandleDestroy(this);
            mAudioSource.DestroyUnityObject();
            IsValid = false;
        }

        public void AdjustVolume()
        {
            if (mIsMuted)
            {
                // Example: mixer 0.8, channel 0.5, master 1.0 store 0.4 here, and UnMute later
                // applies that value.
                mVolumePreMute = mAudioMixer.Volume*(this.ParentChannel.Volume*this.ParentChannel.ParentAudioController.MasterVolume);
            }
            else
            {
                mAudioSource.Volume = mAudioMixer.Volume*(this.ParentChannel.Volume*this.ParentChannel.ParentAudioController.MasterVolume);
            }
        }

        public void SetVolume(float volume)
        {
            mAudioMixer.Volume = volume;
            AdjustVolume();
        }

        public void Mute()
        {
            // Only the first Mute records the volume, so a repeated Mute does not overwrite it
            // with 0.
            if (!mIsMuted)
            {
                mVolumePreMute = mAudioSource.Volume;
            }

            mIsMuted = true;
            mAudioSource.Volume = 0.0f;
        }

        public void UnMute()
        {
            mIsMuted = false;
            mAudioSource.Volume = mVolumePreMute;
        }

        public void Start()
        {
            // Ducking and the volume are applied before Play, so the sound starts at the correct
            // level.
            Duck();
            AdjustVolume();
            mAudioSource.Play();
        }

        public void StartLerp(float targetVolume, float lerpDuration)
        {
            if (IsValid)
            {
                StartLerp(targetVolume, lerpDuration, null);
            }
        }

        public void StartLerp(float targetVolume, float lerpDuration, Action doneLerping)
        {
            if (!IsValid)
            {
                return;
            }

            mRunTime = 0;
            mWasLerping = true;
            mIsLerping = true;
            // Fades the mixer volume, not the final volume, so channel and master factors still
            // apply through SetVolume.
            mStartVolume = mAudioMixer.Volume;
            mTargetVolume = Mathf.Clamp01(targetVolume);
            mLerpDuration = lerpDuration;
            // The channel moves the handle from its playing list into the waiting list; it starts
            // lerping on the next channel Update.
            ParentChannel.OnStartLerp(this);
            DoneLerpingCallback = doneLerping;
        }

        public void Lerp(TimeSpan frameDuration)
        {
            // Time keeps running while the source is not playing, but the volume only changes
            // while it plays.
            mRunTime += (int)frameDuration.TotalMilliseconds;
            if (IsValid && IsPlaying)
            {
                // Example: 1.0 to 0 over 2 s, at 500 ms t = 0.25 and the mixer volume becomes
                // 0.75.
                SetVolume(Mathf.Lerp(mStartVolume, mTargetVolume, mRunTime / (mLerpDuration * 1000.0f)));
            }

            // The lerp ends only after the duration has passed, so the frame that reaches t = 1
            // has already set the target volume if the source was playing.
            if (mRunTime > mLerpDuration*1000.0f)
            {
                StopLerp();
            }
        }

        private void StopLerp()
        {
            mIsLerping = false;
        }
    }
}
