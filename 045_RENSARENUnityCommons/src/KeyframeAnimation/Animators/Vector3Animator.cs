/*
 * Moves a Unity Vector3 between keyed points. AddKey stores each Key, with its easing function, by
 * time in milliseconds and rebuilds the sorted list. Update, given seconds, takes the key at or
 * before that time and the first key after it, eases the linear progress and blends the two
 * vectors linearly for the setter. At or past the last key, that key's value is set directly.
 * Nothing is set before the first key or before any AddKey.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Animators;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Keys;
using UnityEngine;

namespace RENSAREN.UnityCommons.KeyframeAnimation.Animators
{
    public class Vector3Animator : IAnimator, IUpdateable
    {
        private readonly Action<Vector3> mSetter;
        private readonly Dictionary<int, Key> mKeyDictionary;
        private List<KeyValuePair<int, Key>> mOrderedKeyframes;

        public Vector3Animator(Action<Vector3> setter)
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

            if (previousKey.Value != null && nextKey.Value == null)
            {
                mSetter(previousKey.Value.Value);
                return;
            }

            // This also skips the span when the same Key object sits at both of its ends.
            if (previousKey.Value == null || nextKey.Value == null || previousKey.Value == nextKey.Value)
                return;

            var keySpan = (nextKey.Key - previousKey.Key) / 1000.0f;
            // With keys at 1000 and 1250 ms and time 1.1 s, keySpan = 0.25 and progress = 0.4.
            var progress = ((time) - previousKey.Key / 1000.0f) / keySpan;

            // With EaseOutQuadFunction, progress 0.4 becomes 0.64, so the vector lands 64% of the
            // way to the next key.
            var easingFunction = previousKey.Value.EasingFunction;
            mSetter(Interpolate(previousKey.Value.Value, nextKey.Value.Value, easingFunction.Ease(progress)));
        }

        private Vector3 Interpolate(Vector3 from, Vector3 to, float t)
        {
            // t is not clamped, so eased values outside 0..1, such as elastic curves give, place
            // the vector beyond either key.
            return from + (to - from) * t;
        }

        public void AddKey(int time, IKey key)
        {
            mKeyDictionary[time] = key as Key;
            mOrderedKeyframes = mKeyDictionary.OrderByAotCompatible(m => m.Key).ToList();
        }

        public static IKey GenerateKey(Vector3 value, Interfaces.KeyframeAnimation.Easing.IEasingFunction easingFunction)
        {
            return new Key(value, easingFunction);
        }
        public class Key : IKey
        {
            public Vector3 Value { get; private set; }
            public Interfaces.KeyframeAnimation.Easing.IEasingFunction EasingFunction { get; private set; }

            public Key(Vector3 value, Interfaces.KeyframeAnimation.Easing.IEasingFunction easingFunction)
            {
                Value = value;
                EasingFunction = easingFunction;
            }

        }
    }
}
