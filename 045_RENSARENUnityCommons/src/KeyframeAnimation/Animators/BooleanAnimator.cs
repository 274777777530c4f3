/*
 * Drives a boolean setter from keyed values. AddKey stores each Key by its time in milliseconds
 * and rebuilds the sorted list. Update, given seconds, takes the latest key strictly before that
 * time and calls the setter only when that key differs from the one applied last, so each key
 * fires once as time passes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dalvevio.Core.Compatibility.AoT;

using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Animators;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Keys;

namespace RENSAREN.UnityCommons.KeyframeAnimation.Animators
{
    public class BooleanAnimator : IAnimator, IUpdateable
    {
        private readonly Action<bool> mSetter;
        private readonly Dictionary<int, Key> mKeyDictionary;
        private List<KeyValuePair<int, Key>> mOrderedKeyframes;
        /// <summary>
        /// Time of the key applied last; -1 until one is applied.
        /// </summary>
        private int mLastkey = -1;

        public BooleanAnimator(Action<bool> setter)
        {
            mSetter = setter;
            mKeyDictionary = new Dictionary<int, Key>(new AotCompatibleComparer<int>());
        }

        public void Update(float time)
        {
            // set the animation value
            if (mOrderedKeyframes == null) return;
            // The test is strict, so a key at 1000 ms first applies at a time past 1.0 s.
            var previousKey = mOrderedKeyframes.LastOrDefaultAotCompatible(f => f.Key < (time * 1000));
            if (previousKey.Value == null) return;
            if (mLastkey == previousKey.Key) return;
            mSetter(previousKey.Value.Value);
            mLastkey = previousKey.Key;
        }

        public void AddKey(int time, IKey key)
        {
            // A later key at the same time replaces the earlier one.
            mKeyDictionary[time] = key as Key;
            mOrderedKeyframes = mKeyDictionary.OrderByAotCompatible(m => m.Key).ToList();
        }

        public static IKey GenerateKey(Boolean value)
        {
            return new Key(value);
        }
        private class Key : IKey
        {
            public Boolean Value { get; private set; }

            public Key(Boolean value)
            {
                Value = value;
            }

        }
    }
}
