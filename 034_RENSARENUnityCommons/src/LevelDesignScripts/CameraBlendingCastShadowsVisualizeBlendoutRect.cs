/*
 * Draws the blendout rectangle of CameraBlendingCastShadows as an empty GUI box, reading
 * ScreenInset on every OnGUI call. GUI coordinates put y at the top, so the box starts at the top
 * inset rather than the bottom one. With Top 0.5 on a 1080-pixel screen it spans 540 to 1080 from
 * the top: the same lower half the component tests.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts {
    [RequireComponent(typeof(CameraBlendingCastShadows))]
    [IgnoreForCoverage]
    public class CameraBlendingCastShadowsVisualizeBlendoutRect : MonoBehaviour {
        private CameraBlendingCastShadows mCameraBlendingCastShadowsComponent;

        private void Start() {
            mCameraBlendingCastShadowsComponent = GetComponent<CameraBlendingCastShadows>();
        }

        private void OnGUI() {
            var width = Screen.width;
            var height = Screen.height;
            var l = width*mCameraBlendingCastShadowsComponent.ScreenInset.Left;
            var b = height*mCameraBlendingCastShadowsComponent.ScreenInset.Bottom;
            var r = width*mCameraBlendingCastShadowsComponent.ScreenInset.Right;
            var t = height*mCameraBlendingCastShadowsComponent.ScreenInset.Top;
            var rect = new Rect(0 + l, 0 + t, width - l - r, height - b - t);
            GUI.Box(rect, string.Empty);
        }
    }
}
