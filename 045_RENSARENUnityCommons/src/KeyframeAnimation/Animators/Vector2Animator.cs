/*
 * Moves a Vector2D value between keyed points. AddKey stores each Key, with its easing function,
 * by time in milliseconds and rebuilds the sorted list. Update, given seconds, takes the key at or
 * before that time and the first key after it, eases the linear progress between them and passes
 * the blended vector to the setter. At or past the last key, that key's value is set directly.
 * Nothing is set before the first key or before any AddKey.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dalvevio.Core.Compatibility.AoT;

using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Animators;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Keys;

namespace RENSAREN.UnityCommons.KeyframeAnimation.Animators
{
    public class Vector2Animator : IAnimator, IUpdateable
    {
        private readonly Action<Vector2D> mSetter;
        private readonly Dictionary<int, Key> mKeyDictionary;
        private List<KeyValuePair<int, Key>> mOrderedKeyframes;

        public Vector2Animator(Action<Vector2D> setter)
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

            // Nothing is set before the first key.
            if (previousKey.Value == null || nextKey.Value == null || previousKey.Value == nextKey.Value)
                return;
            // Key times are ints in milliseconds, so dividing by 1000.0f gives the span in
            // seconds.
            var keySpan = (nextKey.Key - previousKey.Key) / 1000.0f;
            // With keys at 0 and 2000 ms and time 0.5 s, keySpan = 2.0 and progress = 0.25.
            var progress = ((time) - previousKey.Key / 1000.0f) / keySpan;


            // The earlier key's easing shapes the span up to the next key. With
            // EaseInQuadFunction, progress 0.25 becomes 0.0625.
            var easingFunction = previousKey.Value.EasingFunction;
            mSetter(Interpolate(previousKey.Value.Value, nextKey.Value.Value, easingFunction.Ease(progress)));
        }

        private Vector2D Interpolate(Vector2D from, Vector2D to, float t)
        {
            return from + (to - from) * t;
        }

        public void AddKey(int time, IKey key)
        {
            // A later key at the same time replaces the earlier one. An IKey that is not this
            // class's Key is stored as null.
            mKeyDictionary[time] = key as Key;
            mOrderedKeyframes = mKeyDictionary.OrderByAotCompatible(m => m.Key).ToList();
        }

        public static IKey GenerateKey(Vector2D value, Interfaces.KeyframeAnimation.Easing.IEasingFunction easingFunction)
        {
            return new Key(value, easingFunction);
        }
        public class Key : IKey
        {
            public Vector2D Value { get; private set; }
            public Interfaces.KeyframeAnimation.Easing.IEasingFunction EasingFunction { get; private set; }

            public Key(Vector2D value, Interfaces.KeyframeAnimation.Easing.IEasingFunction easingFunction)
            {
                Value = value;
                EasingFunction = easingFunction;
            }

        }
    }
}
