/*
 * Plays AnimationClips on AnimationTarget one at a time, advancing one entry per PlayClip call and
 * starting from StartIndex each time the component is enabled.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class AnimationClipPlaylist : MonoBehaviour
    {
        public AnimationClip[] AnimationClips;
        public UnityEngine.Animation AnimationTarget;
        int mClipIndex;
        public bool Overflow;
        public int StartIndex;

        // Use this for initialization
        void OnEnable()
        {
            // With no target or no clips, the error is logged and the component disabled, but
            // mClipIndex is still reset below.
            if (AnimationTarget == null || AnimationClips.Length == 0)
            {
                Debug.LogError(
                    $"AnimationTarget is null: {AnimationTarget == null}, AnimationClips.Length: {AnimationClips.Length}");
                enabled = false;
            }

            mClipIndex = StartIndex;
        }

        public void PlayClip()
        {
            // There is no wrap-around: once past the last clip every call only warns until
            // re-enabling resets the index.
            if (mClipIndex >= AnimationClips.Length)
            {
                Debug.LogWarning($"Clip index exceeds number of clips in AnimationClips");
                return;
            }

            var clip = AnimationClips[mClipIndex];
            if (clip != null)
            {
                AnimationTarget.clip = clip;
                AnimationTarget.Play();
            }
            else
            {
                Debug.LogWarning($"AnimationClip at index {mClipIndex} is null");
            }

            // The index advances even after a null entry, so that slot is skipped rather than
            // retried.
            mClipIndex++;
        }
    }
}
