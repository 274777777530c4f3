/*
 * Shows a draggable window that lists every active Renderer, Camera or Behaviour in the scene.
 * Each row has an enable checkbox, the object's name and its concrete type. The list can be
 * filtered by object name, or by type name using a "component:" prefix. Row height is set in
 * centimeters and turned into pixels from the screen DPI.
 */
using System;
using System.Linq;
using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    public class RendererDebugger: MonoBehaviour
    {
        private Vector2 mScrollPosition;
        /// <summary>
        /// The window takes the screen height at the moment the component is created.
        /// </summary>
        private Rect mWindowPosition = new Rect(0, 0, 500, Screen.height);
        private float mCentimeterSize = 0.8f;

        /// <summary>
        /// These three arrays are indexed together by mSelectedType, so their order and length must
        /// match.
        /// </summary>
        private readonly string[] mSelectedTypeTitles = new[] { "Renderers", "Cameras", "Behaviours" };
        private readonly Type[] mSelectedTypeTypes = new[] { typeof(Renderer), typeof(Camera), typeof(Behaviour) };
        private readonly Action<UnityEngine.Object, float>[] mSelectedTypeCustomControls = new[] { new Action<UnityEngine.Object, float>(RendererCustomControls), new Action<UnityEngine.Object, float>(CameraCustomControls), new Action<UnityEngine.Object, float>(BehaviourCustomControls) };
     
        private bool mIsExpanded;
        private int mSelectedType = 0;
        private string mSearchText = "";

        /// <summary>
        /// The toggle writes its value back to enabled on every GUI pass, so clicking it turns the
        /// renderer on or off.
        /// </summary>
        private static void RendererCustomControls(UnityEngine.Object obj, float rowHeight)
        {
            var renderer = ((Renderer)obj);
            renderer.enabled = GUILayout.Toggle(renderer.enabled, "", GUILayout.Width(20), GUILayout.Height(rowHeight));
        }

        private static void CameraCustomControls(UnityEngine.Object obj, float rowHeight)
        {
            var camera = ((Camera)obj);
            camera.enabled = GUILayout.Toggle(camera.enabled, "", GUILayout.Width(20), GUILayout.Height(rowHeight));
        }

        private static void BehaviourCustomControls(UnityEngine.Object obj, float rowHeight)
        {
            var behaviour = ((Behaviour)obj);
            behaviour.enabled = GUILayout.Toggle(behaviour.enabled, "", GUILayout.Width(20), GUILayout.Height(rowHeight));
        }

        public void OnGUI()
        {
            // The window is drawn only while this toggle is checked, under window id 0.
            mIsExpanded = GUILayout.Toggle(mIsExpanded, "RendererDebugger");
            if (mIsExpanded)
                mWindowPosition = GUILayout.Window(0, mWindowPosition, OnWindowGui, "RendererDebugger");
        }

        private float RowHeight
        {
            // Screen.dpi / 2.54 gives pixels per centimeter: at 254 dpi and 0.8 cm a row is 80 px.
            get { return (Screen.dpi/2.54f)*mCentimeterSize; }
        }

        private void OnWindowGui(int id)
        {
            // Using one column per title puts all the choices in a single row.
            mSelectedType = GUILayout.SelectionGrid(mSelectedType, mSelectedTypeTitles, mSelectedTypeTitles.Length);

            GUILayout.BeginHorizontal();
            GUILayout.Label(String.Format("size: {0:0.00}cm", mCentimeterSize));
            mCentimeterSize = GUILayout.HorizontalSlider(mCentimeterSize, 0.1f, 2f);
            GUILayout.EndHorizontal();

            // Queried again on every GUI pass, so the list follows objects as they are created or
            // destroyed.
            var componentsOfType = UnityEngine.Object.FindObjectsOfType(mSelectedTypeTypes[mSelectedType]);

            GUILayout.BeginHorizontal();
            // Counts all found objects before the search filter is applied.
            GUILayout.Label(String.Format("Count: {0}", componentsOfType.Length));
            mSearchText = GUILayout.TextField(mSearchText);
            GUILayout.EndHorizontal();
         
            mScrollPosition = GUILayout.BeginScrollView(mScrollPosition);

            var rowHeight = RowHeight;

            var whereClause = GetWhereClause();
            foreach (var mesh in componentsOfType.Where(whereClause))
            {
                GUILayout.BeginHorizontal();
            
                // The delegate at the same index casts the object to the selected type.
                mSelectedTypeCustomControls[mSelectedType](mesh, rowHeight);

                GUILayout.Label(mesh.name, GUILayout.Width(250), GUILayout.Height(rowHeight));
                GUILayout.Label(mesh.GetType().Name, GUILayout.ExpandWidth(true), GUILayout.Height(rowHeight));

                GUILayout.EndHorizontal();
            }

            GUILayout.EndScrollView();

            // With no rectangle given, the whole window works as a drag handle.
            GUI.DragWindow();
        }

        private Func<UnityEngine.Object, bool> GetWhereClause()
        {
            // The prefix check is case-sensitive. "component:Mesh" becomes "mesh" and matches
            // MeshRenderer.
            if (mSearchText.StartsWith("component:"))
            {
                var componentName = mSearchText.Replace("component:", "").ToLowerInvariant();
                return o => o.GetType().Name.ToLowerInvariant().Contains(componentName);
            }
            
            // Otherwise it is a case-insensitive substring match on the object name, and an empty
            // search matches everything.
            var searchText = mSearchText.ToLowerInvariant();
            return o => o.name.ToLowerInvariant().Contains(searchText);
        }
    }
}
