/*
 * Plays a randomly chosen clip on AnimationTarget's legacy Animation component. After each clip's
 * length plus WaitTime, it picks again.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class PlayRandomAnimationLooped : MonoBehaviour
    {
        public AnimationClip[] AnimationClips;
        public GameObject AnimationTarget;
        float mClipDuration;
        float mTimeAccum;
        public float WaitTime = 5;

        void OnEnable()
        {
            PlayRandomClip();
        }

        void Update()
        {
            mTimeAccum += Time.deltaTime;
            // For example, a 2-second clip with WaitTime 5 starts the next pick 7 seconds after it
            // began.
            if (mTimeAccum >= mClipDuration + WaitTime)
                PlayRandomClip();
        }

        void PlayRandomClip()
        {
            // The int overload excludes the upper bound, so the index runs from 0 to Length - 1,
            // and the same clip can repeat.
            var rndIndex = Random.Range(0, AnimationClips.Length);
            var rndClip = AnimationClips[rndIndex];
            var animation = AnimationTarget.GetComponent<UnityEngine.Animation>();
            animation.clip = rndClip;
            animation.Play();
            mClipDuration = rndClip.length;
            mTimeAccum = 0;
        }
    }
}
