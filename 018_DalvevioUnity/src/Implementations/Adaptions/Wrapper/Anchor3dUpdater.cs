/*
 * Keeps this object turned toward the compass heading its reference camera faced at Start,
 * ignoring the camera's pitch and roll. Start needs ReferenceCamera already assigned, and Update
 * then writes that fixed rotation back every frame.
 */
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.Wrapper
{
    public class Anchor3dUpdater : MonoBehaviour
    {
        public Camera ReferenceCamera { get; set; }
        private float mBaseCameraRotation;
        private Quaternion mTargetRotation;

        private void Start()
        {
            Vector3 forwardCameraVector = ReferenceCamera.transform.forward;

            Quaternion cameraRotation = Quaternion.LookRotation(forwardCameraVector);
            // Only the yaw is kept, so a camera tilted down still yields an upright rotation about
            // the world Y axis.
            mBaseCameraRotation = cameraRotation.eulerAngles.y;

            mTargetRotation = Quaternion.AngleAxis(mBaseCameraRotation, Vector3.up);
        }

        private void Update()
        {
            transform.rotation = mTargetRotation;
        }
    }
}
