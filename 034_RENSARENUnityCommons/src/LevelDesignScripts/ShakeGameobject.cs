using RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    /// <summary>
    /// Applies a shake offset to Target's local position until the shake reports finished, then
    /// restores the original position.
    /// </summary>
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
            // Stored on each enable so the restore step goes back to the position from before this
            // shake.
            mOriginalPosition = Target.localPosition;
        }

        private void Update()
        {
            // The offset replaces the local position rather than adding to it, so Target sits
            // around the origin while shaking.
            Target.localPosition = mShake.GetShakeOffset(Time.deltaTime);
            if (mShake.IsFinished)
            {
                Target.localPosition = mOriginalPosition;
                enabled = false;
            }
        }
    }
}
