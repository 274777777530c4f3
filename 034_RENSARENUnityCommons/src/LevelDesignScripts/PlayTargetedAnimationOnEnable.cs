/*
 * Each time the object is enabled, plays the assigned Animation component's default clip, skipping
 * when none is assigned.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class PlayTargetedAnimationOnEnable : MonoBehaviour
    {
        public UnityEngine.Animation TargetAnimation;

        void OnEnable()
        {
            if (TargetAnimation != null)
            {
                TargetAnimation.Play();
            }
        }
    }
}
