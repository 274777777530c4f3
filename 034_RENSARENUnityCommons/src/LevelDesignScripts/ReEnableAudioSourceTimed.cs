/*
 * Switches an AudioSource off for 0.1 seconds and back on, after each wait of its clip length plus
 * a random extra delay.
 */
using RENSAREN.Core.Compatibility.Coverage;
using System.Collections;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class ReEnableAudioSourceTimed : MonoBehaviour
    {
        public float MaxWait;
        public float MinWait;
        public AudioSource TargetAudio;

        void OnEnable()
        {
            // Falls back to an AudioSource on this object; with neither, an error is logged and
            // the component disables itself.
            if (TargetAudio == null)
            {
                TargetAudio = GetComponent<AudioSource>();
            }

            if (TargetAudio != null)
            {
                StartCoroutine(Execute());
            }
            else
            {
                Debug.LogError("No target component set for " + gameObject.name, gameObject);
                enabled = false;
            }
        }

        IEnumerator Execute()
        {
            while (true)
            {
                // For example, a 3-second clip with MinWait 1 and MaxWait 2 waits between 4 and 5
                // seconds, since the float overload includes both ends.
                var waitTime = Random.Range(MinWait, MaxWait) + TargetAudio.clip.length;
                yield return new WaitForSeconds(waitTime);

                TargetAudio.enabled = false;
                yield return new WaitForSeconds(0.1f);
                TargetAudio.enabled = true;
            }
        }
    }
}
