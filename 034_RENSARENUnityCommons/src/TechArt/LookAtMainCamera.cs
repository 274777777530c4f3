/*
 * Turns this object every frame to face the main camera while that camera is enabled, otherwise an
 * object named "_ActionCameraComponent", or to face directly away when InvertLookAtDirection is
 * set.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt
{
    [UsedImplicitly]
    public class LookAtMainCamera : MonoBehaviour
    {
        [UsedImplicitly]
        public bool InvertLookAtDirection;

        private GameObject mActionCam;
        private Camera mMainCam;

        [UsedImplicitly]
        private void Awake()
        {
            UpdateRotation();
        }

        [UsedImplicitly]
        private void Update()
        {
            UpdateRotation();
        }

        private void UpdateRotation()
        {
            if (mMainCam == null)
            {
                mMainCam = Camera.main;
            }

            // GameObject.Find runs again every frame until the object is found; when no camera
            // exists at all, an error is logged every frame.
            if (mActionCam == null)
            {
                mActionCam = GameObject.Find("_ActionCameraComponent");
            }

            if (mMainCam != null && mMainCam.enabled)
            {
                LookAtCamera(mMainCam.transform);
            }
            else if (mActionCam != null)
            {
                LookAtCamera(mActionCam.transform);
            }
            else
            {
                Debug.LogError("LookAtMainCamera | Cannont find a camera!");
            }
        }

        private void LookAtCamera(Transform target)
        {
            // Inversion mirrors the camera through this position: with this object at (0,0,0) and
            // the camera at (0,0,-5), the look point becomes (0,0,5).
            var targetPos = InvertLookAtDirection ?  2 * transform.position - target.position : target.position;

            transform.LookAt(targetPos);
        }
    }
}
