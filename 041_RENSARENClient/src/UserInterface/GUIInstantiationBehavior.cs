/*
 * Unity behaviour that exposes its latest instance through a static property. At Start it wraps
 * the scene's UIRoot in a LogicRoot and creates the IP input panel.
 */
namespace RENSAREN.Client.UserInterface {
    using UnityEngine;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.NGUI.Internal;

    public class GuiInstantiationBehavior : MonoBehaviour {
        private static GuiInstantiationBehavior sBehavior;
        private static UserInterface.IpInputGui.IpInputGuiLogic CreatePanel() {
            return new UserInterface.IpInputGui.IpInputGuiLogic(null);
        }

        void Awake() {
            // Awake runs before Start, so Instance is already set when this object builds its UI.
            sBehavior = this;
        }


        void Start() {
            // Requires a UIRoot in the scene. Its manual, minimum and maximum heights and its
            // scaling style configure the LogicRoot.
            UIRoot screen = FindObjectOfType(typeof(UIRoot)) as UIRoot;

            LogicRoot root = new LogicRoot(screen.gameObject, screen.manualHeight, screen.minimumHeight, screen.maximumHeight, screen.scalingStyle);
            var panel = CreatePanel();
        }


        public static GuiInstantiationBehavior Instance {
            get { return sBehavior; }
        }

        private GameObject CreateRootUI() {
            GameObject fir = new GameObject("UI Root(2D)");
            fir.layer = LayerMask.NameToLayer("NGUI");
            fir.AddComponent<UIRoot>();

            GameObject sec = new GameObject("UI Root(Dialog)");
            sec.layer = LayerMask.NameToLayer("NGUI");
            sec.AddComponent<UIRoot>();


            // Orthographic camera under the first root with clear flags set to Nothing, so it
            // draws over what earlier cameras rendered. Depth 1 orders it after depth-0 cameras.
            Camera cam = NGUITools.AddChild<Camera>(fir);
            cam.depth = 1;
            cam.backgroundColor = Color.blue;
            cam.clearFlags = CameraClearFlags.Nothing;
            cam.orthographicSize = 1;
            cam.orthographic = true;
            cam.nearClipPlane = -2;
            cam.farClipPlane = 2;
            cam.tag = "MainCamera";
            cam.gameObject.AddComponent<UICamera>();


            return fir;
        }



    }
}
