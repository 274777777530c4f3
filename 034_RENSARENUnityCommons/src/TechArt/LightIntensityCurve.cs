using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt
{
    /// <summary>
    /// Changes the intensity of a light component according to a supplied animation curve. Part of the auto destruct VFX framework.
    /// 
    /// This script must be added to the same GameObject where the "Light" component is attached to. 
    /// Or you need to pass a Light explicitly by using the property named "LightComponent" in the inspector.
    /// </summary>
    [RENSAREN.Core.Compatibility.Coverage.IgnoreForCoverage]
    public class LightIntensityCurve : MonoBehaviour
    {
        /// <summary>
        /// The animation curve to play.
        /// </summary>
        public AnimationCurve IntensityCurve;
        public Light LightComponent;
        /// <summary>
        /// Set it to true to make the curve animate only once.
        /// </summary>
        public bool PlayOnce = true;
        /// <summary>
        /// Set it to true to make the GameObject destroy itself when the animation stops.
        /// </summary>
        public bool OnFinishedDestroy = false;
        private float mDuration;
        private Light mLight;
        private float mTimeAccum;

        /// <summary>
        /// Get relevant data at after creation.
        /// </summary>
        private void OnEnable()
        {
            // An explicit LightComponent wins over a Light on this object.
            mLight = LightComponent == null ? gameObject.GetComponent<Light>() : LightComponent;

        // With nothing to drive, the component disables itself, and re-enabling retries.
        if ((mLight == null) || (IntensityCurve == null))
            {
                enabled = false;
                return;
            }

            // Last key contains the curve duration.
            var lastKey = IntensityCurve.keys.Length - 1;

            // Duration is the last key's time. Playback starts at time 0 whatever the first key's
            // time is.
            mDuration = IntensityCurve[lastKey].time;

            mTimeAccum = 0;
        }

        /// <summary>
        /// Change the intensity of the light based on the curve and elapsed time.
        /// </summary>
        private void Update()
        {
            mTimeAccum += Time.deltaTime;


            // Evaluated before the end check, so the final frame applies the value at or past the
            // last key.
            mLight.intensity = IntensityCurve.Evaluate(mTimeAccum);
            // OnFinishedDestroy takes precedence over PlayOnce.
            if (mTimeAccum >= mDuration)
            {
                // Depending on config destroy self or stop playing anims if we finished playing the animation.
                if (OnFinishedDestroy)
                {
                    Destroy(gameObject);
                }
                else if(PlayOnce)
                {
                    enabled = false;
                }
                else
                {
                    // Overshoot is dropped: with a 1.0 s curve and time 1.008, the next loop
                    // starts at 0, not 0.008.
                    mTimeAccum = 0;
                }
            }
        }
    }
}
