/*
 * Each frame casts a ray from the mouse through the camera that renders the named layer and keeps
 * every hit on that layer alone. OnGUI lists the names of the hit transforms in a scroll view.
 */
using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    public class RaycastDebugger : MonoBehaviour
    {
        public string Layer = "NGUI";
        /// <summary>
        /// Stays null until a camera is found for the layer.
        /// </summary>
        private RaycastHit[] mHits = null;
        private Vector2 mScrollPosition;

        public void Update()
        {
            var layer = LayerMask.NameToLayer(Layer);
            var camera = NGUITools.FindCameraForLayer(layer);
            // The mask 1 << layer limits hits to that one layer; with no camera, the previous hits
            // stay shown.
            if (camera != null) mHits = Physics.RaycastAll(camera.ScreenPointToRay(UnityEngine.Input.mousePosition), float.PositiveInfinity, 1 << layer);
        }


        public void OnGUI()
        {
            mScrollPosition = GUILayout.BeginScrollView(mScrollPosition);
            if (mHits != null)
                foreach (var raycastHit in mHits)
                    GUILayout.Label(raycastHit.transform.name);
            GUILayout.EndScrollView();
        }
    }
}
