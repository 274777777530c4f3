/*
 * Rotates through keyed Quaternion values. AddKey stores each Key by its time in milliseconds and
 * rebuilds the sorted list. Update, given seconds, finds the key strictly before that time and the
 * first key at or after it, then blends them with Quaternion.Slerp using linear progress and no
 * easing. Past the last key, that key's value is set directly. Nothing is set before the first key
 * or before any AddKey. The QuaternionExtension helpers do the key searches by scanning the list
 * in order.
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
            // At exactly a key's time, that key is nextKey and progress comes out as 1. With keys
            // at 0 and 1000 ms, time 1.0 s sets the 1000 ms rotation and time 0 sets nothing.
            var previousKey = mOrderedKeyframes.LastKeyFrameMatching(f => f.Key < (time * 1000));
            var nextKey = mOrderedKeyframes.FirstKeyFrameMatching(f => f.Key >= (time * 1000));


            // Past the final key, that key's value is set.
            // Before the first key, previousKey is default and nothing is set.
            if (previousKey.Value != null && nextKey.Value == null)
            {
                mSetter(previousKey.Value.Value);
                return;
            }

            // This also skips the span when the same Key object sits at both of its ends.
            if (previousKey.Value == null || nextKey.Value == null || previousKey.Value == nextKey.Value)
                return;


            // The float divisor keeps milliseconds from truncating. With keys at 500 and 1500 ms
            // and time 1.0 s, keySpan = 1.0 and progress = 0.5.
            var keySpan = (nextKey.Key - previousKey.Key) / 1000.0f;
            var progress = ((time) - previousKey.Key / 1000.0f) / keySpan;


            // Unity's Slerp clamps t to 0..1.
            mSetter(Interpolate(previousKey.Value.Value, nextKey.Value.Value, progress));
        }

        private Quaternion Interpolate(Quaternion from, Quaternion to, float t)
        {
            return Quaternion.Slerp(from, to, t);
        }

        public void AddKey(int time, IKey key)
        {
            // A later key at the same time replaces the earlier one.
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
        /// Scans every element and keeps the last match. With no match it returns default, which
        /// for a key pair has a null Value, and Update checks for that.
        /// </summary>
        public static T LastKeyFrameMatching<T>(this IEnumerable<T> collection, Func<T, Boolean> criterium)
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
        /// Stops at the first match, or returns default when nothing matches.
        /// </summary>
        public static T FirstKeyFrameMatching<T>(this IEnumerable<T> collection, Func<T, Boolean> criterium)
        {
            foreach (var pair in collection)
            {
                if (criterium(pair))
                    return pair;
            }
            return default(T);
        }

        /// <summary>
        /// Returns the final element, or default for an empty collection.
        /// </summary>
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
