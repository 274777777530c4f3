/*
 * Moves its GameObject every frame. On console platforms it sets a fixed anchored position;
 * elsewhere it places the object at the mouse position.
 */
namespace Dalvevio.Unity.UnityUI
{
    [global::RENSAREN.Core.Compatibility.Coverage.IgnoreForCoverage]
    public class UIFollowMouse : UnityEngine.MonoBehaviour
    {
        private UnityEngine.Camera mTargetCamera
        {
            get { return TargetCamera != null ? TargetCamera : TargetCamera = UnityEngine.Camera.main; }
            set { TargetCamera = value; }
        }

        private UnityEngine.RectTransform mRectTransform;
        private UnityEngine.RectTransform mRect
        {
            get { return mRectTransform != null ? mRectTransform : mRect = GetComponent<UnityEngine.RectTransform>(); }
            set { mRectTransform = value; }
        }
        public UnityEngine.Camera TargetCamera;

        private void OnEnable() {}

        /// <summary>
        /// Runs each frame, so the object keeps tracking the pointer.
        /// </summary>
        private void Update()
        {
            Execute();
        }

        [UnityEngine.ContextMenu("Execute")]
        public void Execute()
        {
            // Console platforms get a constant anchoredPosition of (-1, 0) on the RectTransform.
            if (UnityEngine.Application.isConsolePlatform)
            {
                //Center
                gameObject.GetComponent<UnityEngine.RectTransform>().anchoredPosition = new UnityEngine.Vector2(-1, 0);
            }
            else
            {
                var position = UnityEngine.Input.mousePosition;
                // Input.mousePosition is in screen pixels and is written as the world position
                // with z set to 0.
                gameObject.transform.position = new UnityEngine.Vector3(position.x, position.y, 0);
            }
        }
    }
}
