/*
 * Drives an Image's color between From and To by sampling Curve over a timer that loops at the
 * curve's last key time. OnEnable resolves Target, falling back to the Image on the same object,
 * and caches that duration. Update animates only after Enable(true) has set the flag, and Disable
 * stops it and snaps the color back to From.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class ChangeColorOverTime : MonoBehaviour
    {
        /// <summary>
        /// Update checks this flag, so the color stays still while the component is active until
        /// Enable(true) is called.
        /// </summary>
        private bool mIsEnabled = false;

        public Image Target;
        public Color From;
        public Color To;
        public AnimationCurve Curve;
        private float mDuration;
        private float mT;

        private void OnEnable()
        {
            if (Target == null)
                Target = GetComponent<Image>();

            // The loop length is the time of the curve's last key, so Curve needs at least one
            // key.
            mDuration = Curve.keys[Curve.length - 1].time;
            mT = 0f;
        }

        [ContextMenu("Enable")]
        public void Enable(bool enable)
        {
            if (!enable)
            {
                Disable();
                return;
            }

            // A repeated Enable(true) leaves the running timer alone, so it does not restart the
            // pulse.
            if (mIsEnabled)
                return;

            mIsEnabled = true;
            mDuration = Curve.keys[Curve.length - 1].time;
            mT = 0f;
        }

        [ContextMenu("Disable")]
        public void Disable()
        {
            mIsEnabled = false;
            // Lerp at 0 yields exactly From, so disabling always leaves the image at its start
            // color.
            Target.color = Color.Lerp(From, To, 0f);
        }

        private void Update()
        {
            if (!mIsEnabled || Target == null)
                return;

            mT += Time.deltaTime;
            // Wraps instead of clamping so the pulse keeps looping.
            if (mT >= mDuration)
                mT -= mDuration;

            // The curve is sampled on its own time axis, from 0 to duration.
            float value = Curve.Evaluate(mT);

            // Color.Lerp clamps the curve value into 0..1, so curve values outside that range hold
            // at From or To.
            Target.color = Color.Lerp(From, To, value);
        }
    }
}
