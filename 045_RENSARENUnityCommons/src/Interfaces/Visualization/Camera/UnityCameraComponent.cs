/*
 * Unity camera rig: the component's own transform is the focus point, moved directly and turned
 * only about the vertical axis. The first child Camera, found lazily, sits at a local offset for
 * zoom and always looks back at that focus. The component also projects screen points onto a given
 * plane and tests whether bounds lie inside an inset region of the viewport.
 */
using System.Linq;
using UnityEngine;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera
{
    [AddComponentMenu("Camera/Unity Camera Component")]
    [IgnoreForCoverage]
    public class UnityCameraComponent : UnityComponent, IUnityCameraComponent
    {
        private UnityEngine.Camera mCamera;
        public float Rotation { get { return transform.eulerAngles.y; } }
        /// <summary>
        /// Forward and right are flattened to the ground plane by keeping x and z; the results are
        /// not renormalized.
        /// </summary>
        public Vector2D FocusForwardDirection { get { return new Vector2D(transform.forward.x, transform.forward.z); } }
        public Vector2D FocusRightDirection { get { return new Vector2D(transform.right.x, transform.right.z);  } }
        public Vector3 FocusPosition { get { return transform.position; } }

        public UnityEngine.Camera Camera
        {
            get
            {
                EnsureCamera();
                return mCamera;
            }
        }

        public override IComponentController Controller { get; set; }

        #region IInitializable Members

        public void Start()
        {
            EnsureCamera();
        }

        #endregion

        /// <summary>
        /// Searches children, inactive ones included, and caches the first Camera; First throws if
        /// no child camera exists.
        /// </summary>
        private void EnsureCamera()
        {
            if (mCamera == null)
                mCamera = GetComponentsInChildren<UnityEngine.Camera>(true).First();
        }

        #region Implementation of ICamera

        public void UpdateCameraSpacePosition(Vector3 position)
        {
            transform.position = position;
        }

        public void UpdateZoom(Vector3 relativePosition)
        {
            Camera.transform.localPosition = relativePosition;
            // Re-aims the camera at the rig origin after its offset changes, keeping world up as
            // up.
            Camera.transform.LookAt(transform, Vector3.up);
        }

        public void UpdateRotation(float angle)
        {
            // The angle arrives in radians and is converted to degrees; x and z rotation are reset
            // to zero.
            transform.eulerAngles = new Vector3(0, angle * Mathf.Rad2Deg, 0);
        }

        public Vector3? ProjectScreenPointOntoCameraPlane(Vector3 screenPoint, Plane cameraPlane)
        {
            if (Camera == null)
            {
                Logger.Warning("Camera is not initialized, but being accessed");
                return null;
            }

            float distance;

            Ray ray = Camera.ScreenPointToRay(screenPoint);
            if (!cameraPlane.Raycast(ray, out distance))
                Debug.LogWarning("Raycast failed because of paralell rays");
            return ray.GetPoint(distance);
        }

        #endregion
        #region Implementation of IVisibilityChecker

        public bool IsVisibleByCamera(Bounds bounds)
        {
            // Tests only the two opposite corners, bounds.min and bounds.max, against the inset
            // viewport region.
            return IsPointInside(bounds.min) && IsPointInside(bounds.max);
        }

        private bool IsPointInside(Vector3 point)
        {
            var pos = Camera.WorldToViewportPoint(point);

            // Viewport coordinates run from 0 to 1 with y measured from the bottom; the point must
            // clear a 5% margin on the left, right and top and a 25% margin at the bottom, so y
            // 0.2 fails.
            return (pos.x > 0.05f && pos.y > 0.25f && pos.x < 0.95f && pos.y < 0.95f);
        }

        #endregion

        public void Dispose()
        {
        }
    }
}
