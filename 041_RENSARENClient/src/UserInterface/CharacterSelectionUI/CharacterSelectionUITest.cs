/*
 * Unity test harness that, on Start, builds a standalone NGUI root with its own orthographic
 * camera, wraps it in a LogicRoot, and attaches a visible character selection panel at its centre
 * anchor.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.CharacterSelectionUI
{
    public class CharacterSelectionUITest : MonoBehaviour
    {
        private CharacterSelectionUILogic mPanel;

        private void Start()
        {
            GameObject htmlUi = CreateRootUI();

            var htmlPanel = new LogicRoot(htmlUi, 768, 480, 1536, UIRoot.Scaling.FlexibleHeight);
            // Shifting 1 by the layer index sets just that layer's bit, so this camera renders
            // only objects on the NGUI layer.
            htmlPanel.Camera.cullingMask = 1 << LayerMask.NameToLayer("NGUI");
            htmlPanel.SetDontDestroyOnLoad();

			// Uses the AssetBundle constructor with a null source, so no static data or mission
			// instance is stored on the panel.
			mPanel = new CharacterSelectionUILogic(null);
            htmlPanel.AttachPanelToAnchor(mPanel, htmlPanel.CreateAnchor(UIAnchor.Side.Center, Vector2.zero));
            mPanel.Visible = true;
        }

        private GameObject CreateRootUI()
        {
            var htmlUi = new GameObject("UI Root(2D)");
            htmlUi.layer = LayerMask.NameToLayer("NGUI");
            htmlUi.AddComponent<UIRoot>();

            Camera camera = NGUITools.AddChild<Camera>(htmlUi);
            camera.depth = 1.0f;
            camera.backgroundColor = Color.blue;
            // With no clearing, the UI is drawn over whatever lower-depth cameras rendered, and
            // the blue background colour is never used.
            camera.clearFlags = CameraClearFlags.Nothing;
            camera.orthographicSize = 1f;
            camera.orthographic = true;
            camera.nearClipPlane = -2.0f;
            camera.farClipPlane = 2.0f;
            // The MainCamera tag makes this camera one that Camera.main can return.
            camera.tag = "MainCamera";

            camera.gameObject.AddComponent<UICamera>();

            return htmlUi;
        }
    }
}
