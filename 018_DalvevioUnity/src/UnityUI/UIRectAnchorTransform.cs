/*
 * Pins this RectTransform over a world-space Target. Each LateUpdate it projects the target
 * through a camera into viewport coordinates and uses them as both anchors, then applies Offset as
 * the anchored position. It can switch itself off after one run in play mode or after a set time.
 */
using UnityEngine;

namespace Dalvevio.Unity.UnityUI
{
    [UnityEngine.RequireComponent(typeof(UnityEngine.RectTransform))]
    [global::RENSAREN.Core.Compatibility.Coverage.IgnoreForCoverage]
    public class UIRectAnchorTransform : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Uses TargetCamera and, when that is unset, falls back to Camera.main and stores it in
        /// TargetCamera.
        /// </summary>
        private UnityEngine.Camera mTargetCamera
        {
            get { return TargetCamera != null ? TargetCamera : TargetCamera = UnityEngine.Camera.main; }
            set { TargetCamera = value; }
        }

        public float DiableTimer;

        public bool DisableInTime;
        public bool ExecuteOnce;

        private UnityEngine.RectTransform mRectTransform;

        private float mTimeAccum;

        public UnityEngine.Vector2 Offset;

        public UnityEngine.Transform Target;
        public UnityEngine.Camera TargetCamera;

        private UnityEngine.RectTransform mRect
        {
            get { return mRectTransform != null ? mRectTransform : mRect = GetComponent<UnityEngine.RectTransform>(); }
            set { mRectTransform = value; }
        }

        private void OnEnable()
        {
            mTimeAccum = 0.0f;
        }

        [ContextMenu("Execute")]
        public void Execute()
        {
            if (Target == null)
            {
                return;
            }

            mTimeAccum += Time.deltaTime;

            // Viewport coordinates run from 0 to 1 across the camera view, so a target at the
            // view's centre gives (0.5, 0.5). Setting both anchors to that point pins the rect
            // there, and the depth component is dropped when the value becomes a Vector2.
            var rectVector = mTargetCamera.WorldToViewportPoint(Target.position);
            mRect.anchorMin = rectVector;
            mRect.anchorMax = rectVector;
            mRect.anchoredPosition = Offset;

            // The isPlaying check keeps an editor context-menu run from disabling the component.
            if (ExecuteOnce && Application.isPlaying)
            {
                enabled = false;
            }

            if (DisableInTime)
            {
                if (mTimeAccum >= DiableTimer)
                {
                    enabled = false;
                }
            }
        }

        private void LateUpdate()
        {
            Execute();
        }
    }
}
