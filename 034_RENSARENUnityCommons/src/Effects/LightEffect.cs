using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

    /// <summary>
    /// Timeline effect for light fade
    /// </summary>
    [UsedImplicitly]
	internal class LightEffect : AVisualEffect
	{
        #region Public Fields

        /// <summary>
        /// The animation curve that represent the change in light
        /// over the duration time.
        /// </summary>
        [UsedImplicitly]
		public AnimationCurve BrightnessCurve;

        /// <summary>
        /// The duration (in seconds) of the light animation.
        /// </summary>
        [UsedImplicitly]
		public float Duration;

        /// <summary>
        /// The multiplier of the brightness curve output.
        /// </summary>
        [UsedImplicitly]
		public float Intensity;

        /// <summary>
        /// Reference to the light 
        /// </summary>
        [UsedImplicitly]
		public Light Light;

        /// <summary>
        /// Set if the lights intensity should be capped at a random value, between random minium and the brightness curve output.
        /// </summary>
        [UsedImplicitly]
		public bool RandomBelowCurve;

        /// <summary>
        /// The interval at which a new random value is generated if RandomBelowCurve is true.
        /// </summary>
        [UsedImplicitly]
		public float RandomInterval;

        /// <summary>
        /// The minium value of the random generation if RandomBelowCurve is true.
        /// </summary>
        [UsedImplicitly]
		public float RandomMinium;

        #endregion

        #region Private Fields

        /// <summary>
        /// Float that represent the timer for the lifetime of the light.
        /// </summary>
        private float mLightTimer;

        /// <summary>
        /// Float that represent the timer for the duration between rendom light values, if RandomBelowCurve is true.
        /// </summary>
        private float mRandomTimer;

        /// <summary>
        /// Bool stating if the effect has started its animation.
        /// </summary>
        private bool mStarted;

        #endregion

        #region Methods

        /// <summary>
        /// Execution process for the effect.
        /// </summary>
        protected override void Execute()
		{
			mStarted = true;
			mLightTimer = Time.time;
			mRandomTimer = Time.time;
		}

        #endregion

        /// <summary>
        /// Unity update method
        /// </summary>
        [UsedImplicitly]
		private void Update()
		{
			if (!mStarted)
			{
				return;
			}

			// Time since Execute; the curve is sampled on 0..1 progress, so Duration must be above
			// zero. With Duration 2 and 0.5 s passed, progress is 0.25.
			var timePassed = Time.time - mLightTimer;

			var progress = timePassed / Duration;

			// Once progress reaches 1 the effect stops and reports itself finished exactly once,
			// because mStarted is cleared before the callback.
			if (progress >= 1.0f)
			{
				mStarted = false;

				OwningTimeline.EffectFinished(this);

				return;
			}

			if (RandomBelowCurve)
			{
				// A new random value is drawn only every RandomInterval seconds, and between draws
				// the light keeps its last intensity.
				if (mRandomTimer + RandomInterval < Time.time)
				{
					mRandomTimer = Time.time;

					// Random.Range with floats includes both ends. If the curve output times
					// Intensity drops below RandomMinium, the two bounds are simply swapped in
					// effect.
					Light.intensity = Random.Range(RandomMinium, BrightnessCurve.Evaluate(progress) * Intensity);
				}
			}
			else
			{
				// The curve output is scaled by Intensity. A curve value of 0.5 with Intensity 4
				// gives a light intensity of 2.
				Light.intensity = BrightnessCurve.Evaluate(progress) * Intensity;
			}
		}
	}
}
