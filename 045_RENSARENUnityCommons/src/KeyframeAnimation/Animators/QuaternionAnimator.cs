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
    /// <summary>
    /// Blends rotations between the keys on either side of the current time; these keys carry no
    /// easing.
    /// </summary>
    public class QuaternionAnimator : IAnimator, IUpdateable
    {
        private readonly Action<Quaternion> mSetter;
        private readonly Dictionary<int, Key> mKeyDictionary;
        private List<KeyValuePair<int, Key>> mOrderedKeyframes;

        public QuaternionAnimator(Action<Quaternion> setter)
        {
            mSetter = setter;
            mKeyDictionary = new Dictionary<int, Key>(new AotCompatibleComparer<int>());
        }

        public void Update(float time)
        {
            // set the animation value
            if (mOrderedKeyframes == null) return;
            var m1 = mOrderedKeyframes.NextKeyFrame(f => f.Key < (time * 1000));
            var m2 = mOrderedKeyframes.PrevKeyFrame(f => f.Key >= (time * 1000));


            // Past the final key, that key's value is set.
            // Before the first key, m1 is default and nothing is set.
            if (m1.Value != null && m2.Value == null)
            {
                mSetter(m1.Value.Value);
                return;
            }

            if (m1.Value == null || m2.Value == null || m1.Value == m2.Value)
                return;


            // The float divisor keeps milliseconds from truncating. With keys at 500 and 1500 ms
            // and time 1.0 s, t1 = 1.0 and t2 = 0.5.
            var t1 = (m2.Key - m1.Key) / 1000.0f;
            var t2 = ((time) - m1.Key / 1000.0f) / t1;


            mSetter(Interpolate(m1.Value.Value, m2.Value.Value, t2));
        }

        private Quaternion Interpolate(Quaternion from, Quaternion to, float t)
        {
            // Unity's Slerp clamps t to 0..1.
            return Quaternion.Slerp(from, to, t);
        }

        public void AddKey(int time, IKey key)
        {
            mKeyDictionary[time] = key as Key;
            mOrderedKeyframes = mKeyDictionary.OrderByAotCompatible(m => m.Key).ToList();
        }

        public static IKey GenerateKey(Quaternion value)
        {
            return new Key(value);
        }

        public class Key : IKey
        {
            public Quaternion Value { get; private set; }

            public Key(Quaternion value)
            {
                Value = value;
            }

        }
    }
    public static class QuaternionExtension
    {
        /// <summary>
        /// Returns the last matching element, or default when none match. On the sorted list that
        /// is the latest key before the time.
        /// </summary>
        public static T NextKeyFrame<T>(this IEnumerable<T> collection, Func<T, Boolean> criterium)
        {
            var result = default(T);
            foreach (var pair in collection)
            {
                if (criterium(pair))
                    result = pair;
            }
            return result;
        }

        /// <summary>
        /// Returns the first matching element, or default when none match.
        /// </summary>
        public static T PrevKeyFrame<T>(this IEnumerable<T> collection, Func<T, Boolean> criterium)
        {
            foreach (var pair in collection)
            {
                if (criterium(pair))
                    return pair;
            }
            return default(T);
        }

        public static T LastKeyFrame<T>(this IEnumerable<T> collection)
        {
            var result = default(T);
            foreach (var pair in collection)
            {
                result = pair;
            }
            return result;
        }
    }
}
