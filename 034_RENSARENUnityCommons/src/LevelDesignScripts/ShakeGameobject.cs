/*
 * Shakes Target's local position with the camera shake offsets for one run each time the component
 * is enabled, then puts Target back and disables itself.
 */
using RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class ShakeGameobject : MonoBehaviour
    {
        public Transform Target;
        public CameraShakeParameters Parameters;

        private UnityCameraController.Shake mShake;
        private float mT;
        private Vector3 mOriginalPosition;

        private void OnEnable()
        {
            mT = 0f;
            mShake = new UnityCameraController.Shake(Parameters);
            // Recorded on every enable, so the rest position is wherever Target is at that moment.
            mOriginalPosition = Target.localPosition;
        }

        private void Update()
        {
            // The offset is added to the original local position, so Target shakes around where
            // it started.
            Target.localPosition = mOriginalPosition + mShake.GetShakeOffset(Time.deltaTime);
            if (mShake.IsFinished)
            {
                // Snaps back to the recorded position whatever the last offset was.
                Target.localPosition = mOriginalPosition;
                enabled = false;
            }
        }
    }
}
