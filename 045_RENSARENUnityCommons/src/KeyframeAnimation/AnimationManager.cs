/*
 * Drives keyframe animation on a clock. Keyframes are stored by millisecond time, and their
 * per-animator keys are pushed to those animators, while the latest keyframe time in seconds sets
 * the end. Update advances the clock by elapsed time times Speed and wraps or stops at the end. It
 * then lets the event raiser fire reached-keyframe events, which are forwarded to this manager's
 * subscribers, and updates each registered animator with the current time.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Animators;

namespace RENSAREN.UnityCommons.KeyframeAnimation
{
    public class AnimationManager : IAnimationManager
    {
        private readonly Dictionary<int, IKeyframe> mKeyFrameDictionary;
        private readonly List<IAnimator> mAnimators;
        private bool mPendingChanges;
        private float mT;
        private float mEndTime;
        private bool mStopped;
        private readonly KeyframeReachedEventRaiser mKeyframeReachedEventRaiser;
        private event EventHandler<KeyframeReachedEventArgs> mOnKeyframeReachedDelegate;
        /// <summary>
        /// The setter clamps values to zero or above, so a negative speed pauses rather than
        /// reverses.
        /// </summary>
        private float mSpeed = 1f;

        public bool Loop { get; set; }
        public float Speed
        {
            get { return mSpeed; }
            set { mSpeed = Math.Max(0f, value); }
        }

        public bool IsPlaying { get { return !mStopped; } }

        public AnimationManager()
        {
            mKeyFrameDictionary = new Dictionary<int, IKeyframe>(new AotCompatibleComparer<int>());
            mAnimators = new List<IAnimator>();

            mKeyframeReachedEventRaiser = new KeyframeReachedEventRaiser();
            // Reached events from the raiser are re-raised with this manager as sender.
            mKeyframeReachedEventRaiser.OnKeyframeReached += (sender, args) => RaiseOnKeyframeReached(args);
        }

        public event EventHandler<KeyframeReachedEventArgs> OnKeyframeReached
        {
            // Synchronized accessors lock on the instance while subscribers are added or removed.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mOnKeyframeReachedDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mOnKeyframeReachedDelegate -= value; }
        }

        public void AddKeyframe(int time, IKeyframe keyframe)
        {
            // Times arrive in milliseconds while the clock runs in seconds: a keyframe at 2500
            // gives an end time of 2.5 unless a later one exists.
            mEndTime = Math.Max(mEndTime, time/1000f);
            mKeyFrameDictionary[time] = keyframe;

            mPendingChanges = true;

            // Walks all stored keyframes, not just the new one, and hands each key to its
            // animator.
            UpdateAnimatorKeys();
            mKeyframeReachedEventRaiser.Add(time, keyframe);
        }

        private void UpdateAnimatorKeys()
        {
            foreach (var keyFrame in mKeyFrameDictionary)
            {
                foreach (var keyValuePair in keyFrame.Value.Keys)
                {
                    AddKey(keyValuePair.Key, keyFrame.Key, keyValuePair.Value);
                }
            }

            mPendingChanges = false;
        }

        private void AddKey(IAnimator animator, int time, Interfaces.KeyframeAnimation.Keys.IKey key)
        {
            // Registers each animator once, in first-seen order, so Update reaches it a single
            // time per tick.
            if (!mAnimators.Contains(animator))
                mAnimators.Add(animator);

            animator.AddKey(time, key);
        }

        private void RaiseOnKeyframeReached(KeyframeReachedEventArgs args)
        {
            if (mOnKeyframeReachedDelegate != null)
                mOnKeyframeReachedDelegate(this, args);
        }
        public void Update(float time)
        {
            if (mStopped)
                return;

            mT += time * Speed;

            // Past the end, looping restarts at zero and drops any overshoot: with an end of 2.5,
            // a time of 2.4 and a step of 0.2, the clock lands at 0. Without looping, the clock is
            // held at the end and playback stops, though this tick still updates animators.
            if (mT > mEndTime)
            {
                if (Loop)
                {
                    mT = 0;
                }
                else
                {
                    mStopped = true;
                    mT = mEndTime;
                } 
            }

            if (mPendingChanges)
                return;

            mKeyframeReachedEventRaiser.Update(mT);

            foreach (var animator in mAnimators)
                animator.Update(mT);
        }

        public void Stop()
        {
            mStopped = true;
        }

        public void ClearKeys()
        {
            // Clearing also stops playback, but the clock time and end time are kept.
            mStopped = true;

            mKeyFrameDictionary.Clear();
            mAnimators.Clear();
            mKeyframeReachedEventRaiser.ClearKeyframes();
        }

        public void Reset()
        {
            // Only rewinds the clock; the playing state is unchanged.
            mT = 0;
        }

        public void Play()
        {
            mStopped = false;
        }

        public void PlayLooped()
        {
            Loop = true;
            Play();
        }

        public void Dispose()
        {
            Stop();
            mKeyFrameDictionary.Clear();
            mAnimators.Clear();
        }
    }
}
