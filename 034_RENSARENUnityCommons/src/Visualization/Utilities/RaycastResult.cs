/*
 * Immutable result of a raycast that exposes the hit point, the collider position and components
 * near the collider. None is a single shared miss instance holding a default hit.
 */
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.Utilities
{
    [IgnoreForCoverage]
    public class RaycastResult : IRaycastResult
    {
        public static readonly RaycastResult None = new RaycastResult(false);

        private readonly RaycastHit mRaycastHit;
        private readonly bool mSuccessful;

        private RaycastResult(bool successful)
        {
            mSuccessful = successful;
        }

        public RaycastResult(RaycastHit raycastHit)
        {
            mSuccessful = true;
            mRaycastHit = raycastHit;
        }

        /// <summary>
        /// Holds a synthetic hit with only a point set, so ColliderPosition and GetComponent need a
        /// result built from a hit with a real collider.
        /// </summary>
        public RaycastResult(bool successful, Vector3 point)
        {
            mSuccessful = successful;
            mRaycastHit = new RaycastHit {point = point};
        }

        public RaycastHit RaycastHit
        {
            get
            {
                return mRaycastHit;
            }
        }

        public bool Successful
        {
            get
            {
                return mSuccessful;
            }
        }

        public Vector3 Position
        {
            get
            {
                // For None this is the default point, Vector3.zero.
                return mRaycastHit.point;
            }
        }

        public Vector3 ColliderPosition
        {
            get
            {
                return mRaycastHit.collider.transform.position;
            }
        }

        public IComponentWrapper<T> GetComponent<T>() where T :Component
        {
            // Looks on the collider first, then on its object and its parents, and takes the first
            // match. The wrapper may hold null, so callers check IsNull.
            var component = mRaycastHit.collider.GetComponent<T>();
            if (null != component)
            {
                return new ComponentWrapper<T>(component);
            }
            return new ComponentWrapper<T>(mRaycastHit.collider.gameObject.GetComponentsInParent<T>().FirstOrDefaultAotCompatible());
        }
    }
}
