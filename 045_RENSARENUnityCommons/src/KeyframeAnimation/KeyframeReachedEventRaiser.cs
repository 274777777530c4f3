/*
 * Raises OnKeyframeReached whenever playback time moves into the span of a different keyframe.
 * Keyframes are stored with their times in milliseconds and kept sorted. Each Update call finds
 * the last keyframe at or before the current time. The event fires only when that keyframe differs
 * from the one reported last, so one keyframe fires once however many frames fall inside its span.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation;

namespace RENSAREN.UnityCommons.KeyframeAnimation
{
    public class KeyframeReachedEventRaiser : IUpdateable
    {
        private readonly List<KeyValuePair<int, IKeyframe>> mOrderedKeyframes;
        private IKeyframe mLastKeyframe;
        private EventHandler<KeyframeReachedEventArgs> mOnKeyframeReachedDelegate;

        public KeyframeReachedEventRaiser()
        {
            mOrderedKeyframes = new List<KeyValuePair<int, IKeyframe>>();
        }

        #region IUpdateable implementation

        public void Update(float time)
        {
            // Update takes seconds, while keyframe times are milliseconds; for example 0.3 s
            // becomes 300.
            float threshold = time * 1000f;

            var prevKeyframe = mOrderedKeyframes.LastOrDefaultAotCompatible(f => f.Key <= threshold);
            var nextKeyframe = mOrderedKeyframes.FirstOrDefaultAotCompatible(f => f.Key > threshold);

            // Before the first keyframe's time there is no previous keyframe, so nothing fires.
            if (prevKeyframe.Value == null || prevKeyframe.Value == nextKeyframe.Value) return;
            // With keyframes at 0 and 500 ms, times 0.1 and 0.3 both find the one at 0, which
            // fires only on the first call.
            if (prevKeyframe.Value != mLastKeyframe)
            {
                RaiseOnKeyframeReached(new KeyframeReachedEventArgs(prevKeyframe.Value));
                mLastKeyframe = prevKeyframe.Value;
            }
        }

        #endregion

        public event EventHandler<KeyframeReachedEventArgs> OnKeyframeReached
        {
            add { lock (this) mOnKeyframeReachedDelegate += value; }
            remove { lock (this) mOnKeyframeReachedDelegate -= value; }
        }

        public void Add(int time, IKeyframe keyframe)
        {
            mOrderedKeyframes.Add(new KeyValuePair<int, IKeyframe>(time, keyframe));
            // Re-sorting after every Add keeps the list ordered by time, which the first and last
            // searches in Update depend on.
            mOrderedKeyframes.Sort((kf1, kf2) => kf1.Key.CompareTo(kf2.Key));
        }

        public void ClearKeyframes()
        {
            mOrderedKeyframes.Clear();
        }

        private void RaiseOnKeyframeReached(KeyframeReachedEventArgs args)
        {
            if (mOnKeyframeReachedDelegate != null) mOnKeyframeReachedDelegate(this, args);
        }
    }
}
