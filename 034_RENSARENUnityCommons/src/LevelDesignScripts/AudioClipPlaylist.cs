/*
 * Runs an endless coroutine that picks a clip, either in order or at random, plays it on the
 * target AudioSource, and then waits for the clip's length plus a random gap between MinWait and
 * MaxWait. The AudioSource comes from the field or, failing that, this object; without one the
 * component switches itself off.
 */
using System.Collections;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    /// <summary>
    /// This class plays random audio clips after a specific duration
    /// </summary>
    [IgnoreForCoverage]
    public class AudioClipPlaylist : MonoBehaviour
    {
        public AudioClip[] AudioClips;
        public float MaxWait;
        IEnumerator mCoroutine;
        /// <summary>
        /// Starts at -1 so the first in-order step lands on index 0.
        /// </summary>
        int mIndex = -1;
        public float MinWait;
        public bool PlayRandomly;
        public AudioSource TargetAudioSource;

        void OnEnable()
        {
            // A fresh enumerator per enable restarts the loop, while mIndex keeps its value, so
            // in-order playback resumes after the last clip played.
            mCoroutine = Execute();

            if (TargetAudioSource == null)
            {
                TargetAudioSource = GetComponent<AudioSource>();
            }

            if (TargetAudioSource == null)
            {
                Debug.LogError("No audio source assign and no audio source component on gameobject " + gameObject.name, gameObject);
                enabled = false;
                return;
            }

            StartCoroutine(mCoroutine);
        }

        void OnDisable()
        {
            StopCoroutine(mCoroutine);
        }

        IEnumerator Execute()
        {
            while (true)
            {
                if (PlayRandomly)
                {
                    // The int overload excludes the upper bound, giving 0..Length-1.
                    mIndex = Random.Range(0, AudioClips.Length);
                }
                else
                {
                    mIndex++;
                }

                // Wraps in-order playback: with three clips the order is 0, 1, 2, then 3 becomes
                // 0.
                if (mIndex >= AudioClips.Length)
                {
                    mIndex = 0;
                }

                TargetAudioSource.clip = AudioClips[mIndex];
                TargetAudioSource.Play();
                // E.g. MinWait 1, MaxWait 3 and a 2 s clip give a wait between 3 and 5 s, so clips
                // never overlap.
                float wait = Random.Range(MinWait, MaxWait) + TargetAudioSource.clip.length;
                yield return new WaitForSeconds(wait);
            }
        }
    }
}
