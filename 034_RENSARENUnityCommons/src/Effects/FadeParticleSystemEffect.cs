/*
 * Fades an existing particle system's start-colour alpha along Curve over Duration seconds of game
 * time, then reports completion.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    internal class FadeParticleSystemEffect : AVisualEffect
    {
        [UsedImplicitly] public AnimationCurve Curve;
        [UsedImplicitly] public float Duration;
        private bool mStarted;
        private float mTimer;

        [UsedImplicitly] public ParticleSystem ParticleSystem;

        protected override void Execute()
        {
            mStarted = true;
            mTimer = Time.time;
        }

        [UsedImplicitly]
        private void Update()
        {
            if (!mStarted)
                return;

            // Normalised progress from 0 to 1. Example: Duration 2 with 1 s elapsed gives 0.5, so
            // alpha becomes Curve.Evaluate(0.5); Curve is therefore read over 0 to 1.
            float deltaTime = (Time.time - mTimer) / Duration;

            // The last frame reports completion without applying an alpha, so the final value is
            // whatever the previous frame set.
            if (deltaTime >= 1f)
            {
                mStarted = false;
                OwningTimeline.EffectFinished(this);
                return;
            }

            Color color = ParticleSystem.startColor;
            color.a = Curve.Evaluate(deltaTime);
            ParticleSystem.startColor = color;
        }
    }
}
