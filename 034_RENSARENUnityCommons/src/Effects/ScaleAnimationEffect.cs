using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;

    /// <summary>
    /// This loops forever. Scale is the curve value applied uniformly on all three axes, and it
    /// restarts at progress 0 every AnimationDuration seconds.
    /// </summary>
    [UsedImplicitly]
    [IgnoreForCoverage]
	internal class ScaleAnimationEffect : MonoBehaviour
	{
        #region Public Fields

        /// <summary>
        /// The duration of the scale animation.
        /// </summary>
        [UsedImplicitly]
		public float AnimationDuration;

        /// <summary>
        /// The animation curve that drives the changes in scale.
        /// </summary>
        [UsedImplicitly]
		public AnimationCurve ScaleAnimationCurve;

        #endregion

        /// <summary>
        /// Timer for the scale animation.
        /// </summary>
		private float mTimer;

        /// <summary>
        /// Unity start method.
        /// </summary>
        [UsedImplicitly]
        private void Start()
		{
			mTimer = Time.time;
        }

        /// <summary>
        /// Unity update method.
        /// </summary>
        [UsedImplicitly]
        private void Update()
		{
			var newProgress = (Time.time - mTimer) / AnimationDuration;

			// On wrap the progress resets to exactly 0, so the curve's end value at 1 is never
			// shown.
			if (newProgress >= 1)
			{
				mTimer = Time.time;

				newProgress = 0;
			}

			transform.localScale = Vector3.one * ScaleAnimationCurve.Evaluate(newProgress);
        }
	}
}
