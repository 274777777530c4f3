using System;
using System.Collections.Generic;
using System.Linq;

using Dalvevio.Core.Compatibility.AoT;

using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Animators;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Keys;

namespace RENSAREN.UnityCommons.KeyframeAnimation.Animators
{
    /// <summary>
    /// Blends numbers linearly between the keys on either side of the current time, shaped by the
    /// earlier key's easing function.
    /// </summary>
    public class FloatAnimator : IAnimator, IUpdateable
    {
        private readonly Action<Single> mSetter;
        private readonly Dictionary<int, Key> mKeyDictionary;
        private List<KeyValuePair<int, Key>> mOrderedKeyframes;

        public FloatAnimator(Action<float> setter)
        {
            mSetter = setter;
            mKeyDictionary = new Dictionary<int, Key>(new AotCompatibleComparer<int>());
        }

        public void Update(float time)
        {
            // set the animation value
            if (mOrderedKeyframes == null) return;
            var previousKey = mOrderedKeyframes.LastOrDefaultAotCompatible(f => f.Key <= (time * 1000));
            var nextKey = mOrderedKeyframes.FirstOrDefaultAotCompatible(f => f.Key > (time * 1000));

            // At or after the last key, that key's value is set.
            if (previousKey.Value != null && nextKey.Value == null)
            {
                mSetter(previousKey.Value.Value);
                return;
            }

            // Nothing is set before the first key, or when both neighbours hold the same Key object.
            if (previousKey.Value == null || nextKey.Value == null || previousKey.Value == nextKey.Value)
                return;
            
            var keySpan = (nextKey.Key - previousKey.Key) / 1000.0f;
            // The float divisor keeps milliseconds from truncating. With keys at 500 and 1500 ms
            // and time 1.0 s, keySpan = 1.0 and progress = 0.5.
            var progress = ((time) - previousKey.Key / 1000.0f) / keySpan;

            // The final key's easing is never read, because nextKey must lie after previousKey.
            var easingFunction = previousKey.Value.EasingFunction;
            mSetter(Interpolate(previousKey.Value.Value, nextKey.Value.Value, easingFunction.Ease(progress)));
        }

        private float Interpolate(float from, float to, float t)
        {
            // t is not clamped, so easings that leave 0..1 overshoot the key values.
            return from + (to - from) * t;
        }

        public void AddKey(int time, IKey key)
        {
            mKeyDictionary[time] = key as Key;
            mOrderedKeyframes = mKeyDictionary.OrderByAotCompatible(m => m.Key).ToList();
        }

        public static IKey GenerateKey(Single value, Interfaces.KeyframeAnimation.Easing.IEasingFunction easingFunction)
        {
            return new Key(value, easingFunction);
        }
        private class Key : IKey
        {
            public float Value { get; private set; }
            public Interfaces.KeyframeAnimation.Easing.IEasingFunction EasingFunction { get; private set; }

            public Key(float value, Interfaces.KeyframeAnimation.Easing.IEasingFunction easingFunction)
            {
                Value = value;
                EasingFunction = easingFunction;
            }

        }
    }
}
