/*
 * Holds one frame of an animation as a map from animator instances to the keys they should reach.
 * Each typed Add overload asks the matching animator class to turn a raw value, plus an easing
 * function for the float and vector types, into an IKey. Merge builds a new keyframe from two
 * others and leaves both inputs unchanged. Because the map is keyed by animator, each animator can
 * appear at most once per keyframe.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Animators;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Easing;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Keys;
using RENSAREN.UnityCommons.KeyframeAnimation.Animators;
using UnityEngine;

namespace RENSAREN.UnityCommons.KeyframeAnimation
{
    public class Keyframe : IKeyframe
    {
        /// <summary>
        /// Keyed by animator instance, so two Add calls with the same animator throw from
        /// Dictionary.Add.
        /// </summary>
        private readonly IDictionary<IAnimator, IKey> mKeys;

        public Keyframe()
        {
            mKeys = new Dictionary<IAnimator, IKey>();
        }

        public IEnumerable<KeyValuePair<IAnimator, IKey>> Keys
        {
            get { return mKeys; }
        }

        /// <summary>
        /// Copies every key of keyframe1 and then every key of keyframe2 into a new keyframe; an
        /// animator present in both inputs causes an ArgumentException instead of one key
        /// overwriting the other.
        /// </summary>
        public static IKeyframe Merge(IKeyframe keyframe1, IKeyframe keyframe2)
        {
            var resultKeyframe = new Keyframe();

            foreach (var key in keyframe1.Keys)
            {
                resultKeyframe.mKeys.Add(key.Key, key.Value);
            }

            foreach (var key in keyframe2.Keys)
            {
                if(resultKeyframe.mKeys.ContainsKey(key.Key))
                    throw new ArgumentException("The keyframes cannot be merged, because they contain the same animator instance as key.");

                resultKeyframe.mKeys.Add(key.Key, key.Value);
            }

            return resultKeyframe;
        }

        /// <summary>
        /// The quaternion and boolean keys take no easing function.
        /// </summary>
        public void Add(QuaternionAnimator animator, Quaternion value)
        {
            mKeys.Add(animator, QuaternionAnimator.GenerateKey(value));
        }

        public void Add(BooleanAnimator animator, bool value)
        {
            mKeys.Add(animator, BooleanAnimator.GenerateKey(value));
        }

        public void Add(FloatAnimator animator, float value, IEasingFunction easingFunction)
        {
            mKeys.Add(animator, FloatAnimator.GenerateKey(value, easingFunction));
        }

        public void Add(Vector2Animator animator, Vector2D value, IEasingFunction easingFunction)
        {
            mKeys.Add(animator, Vector2Animator.GenerateKey(value, easingFunction));
        }

        public void Add(Vector3Animator animator, Vector3 value, IEasingFunction easingFunction)
        {
            mKeys.Add(animator, Vector3Animator.GenerateKey(value, easingFunction));
        }
    }
}
