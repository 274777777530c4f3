/*
 * Moves this object toward Target plus Offset along the chosen axes in bursts. It idles until the
 * summed per-axis gap reaches MinDistance, then lerps each frame until it is within MinDistance,
 * and then idles again. Target must be assigned.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace Dalvevio.Unity.Utilities
{
    [IgnoreForCoverage]
    public class FollowTransform : MonoBehaviour
    {
        public bool FollowXAxis;
        public bool FollowYAxis;
        public bool FollowZAxis;
        public float FollowSpeed = 1f;
        public float MinDistance = 0.1f;

        private bool mExecute;
        private Vector3 mSourcePosition;
        private float mTimeAccum;

        public Vector3 Offset = Vector3.zero;
        public bool SetPositionOnEnable;
        public Transform Target;

        private void OnEnable()
        {
            // Resets the burst timer, while mExecute stays as it was.
            mTimeAccum = 0f;
            if (SetPositionOnEnable)
            {
                // Snaps to the target at once instead of lerping.
                transform.position = Target.position + Offset;
            }
        }

        void Update()
        {
            if (!mExecute)
            {
                var distancex = FollowXAxis ? Mathf.Abs(Target.position.x + Offset.x - transform.position.x) : 0f;
                var distancey = FollowYAxis ? Mathf.Abs(Target.position.y + Offset.y - transform.position.y) : 0f;
                var distancez = FollowZAxis ? Mathf.Abs(Target.position.z + Offset.z - transform.position.z) : 0f;

                // The gap is the sum of absolute axis differences, so 0.06 on x plus 0.05 on y
                // gives 0.11, which starts a burst with MinDistance 0.1.
                if (distancex + distancey + distancez >= MinDistance)
                {
                    // Axes that are not followed stay at the position where the burst began.
                    mSourcePosition = transform.position;
                    mExecute = true;
                }
            }
            else
            {
                mTimeAccum += Time.deltaTime;

                var newPositionx = FollowXAxis ? Target.position.x + Offset.x : mSourcePosition.x;
                var newPositiony = FollowYAxis ? Target.position.y + Offset.y : mSourcePosition.y;
                var newPositionz = FollowZAxis ? Target.position.z + Offset.z : mSourcePosition.z;

                var newPosition = new Vector3(newPositionx, newPositiony, newPositionz);
                // The lerp factor grows with time, so the motion speeds up. At FollowSpeed 1 it
                // reaches 1 after one second and lands exactly on the target.
                transform.position = Vector3.Lerp(transform.position, newPosition, mTimeAccum * FollowSpeed);

                // Stopping uses straight-line distance, which is never larger than the per-axis
                // sum used to start.
                if (Vector3.Distance(transform.position, newPosition) <= MinDistance)
                {
                    mExecute = false;
                    mTimeAccum = 0f;
                }
            }
        }
    }
}
