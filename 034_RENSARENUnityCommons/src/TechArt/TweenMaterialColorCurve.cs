using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt
{
    /// <summary>
    /// Tweens a material color property according to a supplied animation curve. Part of the auto destruct VFX framework.
    /// 
    /// This script must be added to the same GameObject where the Renderer component is attached to. 
    /// </summary>
    [RENSAREN.Core.Compatibility.Coverage.IgnoreForCoverage]
    public class TweenMaterialColorCurve : MonoBehaviour
    {
        /// <summary>
        /// The name of the color property to animate.
        /// </summary>
        public string ColorProperty;
        /// <summary>
        /// The animation curve to play.
        /// </summary>
        public AnimationCurve TweenCurve;
        /// <summary>
        /// Initial color
        /// </summary>
        public Color ColorFrom;
        /// <summary>
        /// Final color
        /// </summary>
        public Color ColorTo;
        /// <summary>
        /// Set it to true for the animation to change only the material's alpha. ColorFrom and ColorTo alpha values are respected.
        /// </summary>
        public bool TweenAlphaOnly;
        private Color mColorFrom;
        private Color mColorTo;
        private float mDuration;
        private Material mMaterial;
        private float mTimeAccum;

        /// <summary>
        /// Get relevant data at after creation.
        /// </summary>
        private void OnEnable()
        {
            if (TweenCurve == null)
            {
                enabled = false;
                return;
            }

            // Renderer.material returns a per-renderer instance, so the tween leaves the shared
            // material alone. A Renderer on this object is required.
            mMaterial = GetComponent<Renderer>().material;

            Color matColor = mMaterial.GetColor(ColorProperty);
            // In alpha-only mode both ends keep the material's current RGB and take only alpha
            // from the fields. For example, a red material with ColorFrom alpha 1 and ColorTo
            // alpha 0 fades from opaque red to clear red.
            mColorFrom = TweenAlphaOnly ? matColor : ColorFrom;
            mColorTo = TweenAlphaOnly ? matColor : ColorTo;
            if (TweenAlphaOnly)
            {
                mColorFrom.a = ColorFrom.a;
                mColorTo.a = ColorTo.a;
            }

            // Last key contains the curve duration.
            var lastKey = TweenCurve.keys.Length - 1;

            mDuration = TweenCurve[lastKey].time;

            mTimeAccum = 0;
        }

        /// <summary>
        /// Change the color of the material based on the curve and elapsed time.
        /// </summary>
        private void Update()
        {
            mTimeAccum += Time.deltaTime;
            // Color.Lerp clamps its factor to 0..1, so curve values outside that range hold the
            // end colours.
            Color targetColor = Color.Lerp(mColorFrom, mColorTo, TweenCurve.Evaluate(mTimeAccum));

            mMaterial.SetColor(ColorProperty, targetColor);
            if (mTimeAccum >= mDuration)
            {
                // Stops without destroying. Re-enabling re-reads the material colour and restarts
                // from time 0.
                enabled = false;
            }
        }
    }
}
