using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.Wrapper
{
    /// <summary>
    /// Keeps a UI anchor over a scene object: each frame the target's position plus Offset is
    /// projected through GameCamera and placed at the same viewport point of UICamera. The local z
    /// stays at ZOffset so the UI keeps its layering.
    /// </summary>
    public class GameObjectAnchorUpdater : MonoBehaviour
    {
        public Transform Target { get; set; }
        public Camera GameCamera { get; set; }
        public Camera UICamera { get; set; }
        public Vector3 Offset { get; set; }
        public float ZOffset { get; set; }

        /// <summary>
        /// Does nothing while the target or a camera is missing, so the anchor stays where it was
        /// last placed after its target is destroyed.
        /// </summary>
        public void UpdatePosition()
        {
            if (Target == null || GameCamera == null || UICamera == null)
            {
                return;
            }

            Vector3 viewportPoint = GameCamera.WorldToViewportPoint(Target.position + Offset);
            transform.position = UICamera.ViewportToWorldPoint(new Vector3(viewportPoint.x, viewportPoint.y, 0f));
            Vector3 localPosition = transform.localPosition;
            transform.localPosition = new Vector3(localPosition.x, localPosition.y, ZOffset);
        }

        // LateUpdate, so the target has finished moving for this frame.
        private void LateUpdate()
        {
            UpdatePosition();
        }
    }
}
