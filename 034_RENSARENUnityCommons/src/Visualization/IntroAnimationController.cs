/*
 * Starts the intro scene's animations once, in Start. Each lightning entry gets its own endless
 * flash coroutine. Each beam Animator gets its speed and jumps straight into the IntroBeamIdle
 * state at its own normalized start time. The nested serializable classes hold the settings for
 * each entry, edited in the Inspector.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization
{
    [UsedImplicitly, IgnoreForCoverage]
    class IntroAnimationController : MonoBehaviour
    {
        [Space(10), UsedImplicitly]
        public IntroBeam[] IntroBeams;

        [UsedImplicitly]
        public IntroLightning[] IntroLightnings;

        [UsedImplicitly]
        private void Start()
        {
            foreach (var lightning in IntroLightnings)
            {
                StartCoroutine(LightningFlash(lightning));
            }

            foreach (var introBeam in IntroBeams)
            {
                introBeam.BeamAnimator.speed = introBeam.BeamSpeed;
                // The zero transition on layer 0 uses BeamStartPosition as the normalized time
                // offset, so beams that share the clip can start out of phase.
                introBeam.BeamAnimator.CrossFade("IntroBeamIdle", 0f, 0, introBeam.BeamStartPosition);
            }
        }

        /// <summary>
        /// Loops until the coroutine stops, for example when this object is disabled or destroyed.
        /// </summary>
        private System.Collections.IEnumerator LightningFlash(IntroLightning lightning)
        {
            while (true)
            {
                lightning.LightningAnimator.SetTrigger("Flash");

                yield return new WaitForSeconds(lightning.SkyLightsDelay);

                foreach (Animator skylight in lightning.SkyLights)
                {
                    skylight.SetTrigger("Flash");
                }

                float randomInterval = UnityEngine.Random.Range(lightning.IntervalMin, lightning.IntervalMax);
                // The sky-light delay is subtracted so the time from flash to flash equals the
                // random interval: a delay of 0.3 and an interval of 2.0 wait 1.7 more seconds. An
                // interval below the delay clamps to 0, so the cycle then lasts just the delay.
                float timeBeforeNextFlash = Mathf.Max(0, randomInterval - lightning.SkyLightsDelay);

                yield return new WaitForSeconds(timeBeforeNextFlash);
            }
        }

        [System.Serializable]
        [UsedImplicitly]
        public class IntroLightning
        {
            [UsedImplicitly]
            public float IntervalMax;

            [UsedImplicitly]
            public float IntervalMin;

            [UsedImplicitly]
            public Animator LightningAnimator;

            [UsedImplicitly]
            public Animator[] SkyLights;

            [UsedImplicitly, Space(10)]
            public float SkyLightsDelay;
        }

        [System.Serializable]
        [UsedImplicitly]
        public class IntroBeam
        {
            [UsedImplicitly]
            public Animator BeamAnimator;

            [UsedImplicitly]
            public float BeamSpeed;

            [UsedImplicitly]
            public float BeamStartPosition;
        }
    }
}
