/*
 * Waits until the observed particle system's playback time reaches its duration, which is read
 * once at Execute, then reports finished and disables itself. With no system assigned, it finishes
 * immediately.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class ParticleFinishedEffect : MonoBehaviour, IVisualEffect
    {
        public ParticleSystem Observed;
        private ITimeline mOwningTimeline;
        private float mDuration;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mOwningTimeline = owningTimeline;
            enabled = true;

            if (Observed == null)
            {
                Logger.Warning("No Particle Effect attached to {0}", name);
                FinishEffect();
            }
            else mDuration = Observed.duration;
        }

        private void FinishEffect()
        {
            mOwningTimeline.EffectFinished(this);
            enabled = false;
        }

        /// <summary>
        /// Update runs only while enabled, which Execute turns on and FinishEffect turns off.
        /// </summary>
        private void Update()
        {
            if (Observed == null) return;

            // Checked once per frame, so completion lands on the first frame at or past the
            // duration.
            if (Observed.time >= mDuration) FinishEffect();
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
