using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.Factories;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.Factories
{
    /// <summary>
    /// Creates UI roots on one layer: each root gets its own orthographic UI camera that renders
    /// and takes input for that layer only. Dialog roots draw over chat roots, and chat roots over
    /// the basic UI.
    /// </summary>
    public class LogicFactory : ILogicFactory
    {
        private const float BasicUICameraDepth = 1f;
        private const float ChatUICameraDepth = 2f;
        private const float DialogUICameraDepth = 3f;

        private readonly IAtlasWrapper mAtlas;
        private readonly int mLayer;

        public LogicFactory(IAtlasWrapper atlas, int layer)
        {
            mAtlas = atlas;
            mLayer = layer;
        }

        public IAtlasWrapper Atlas
        {
            get { return mAtlas; }
        }

        public T AddExtensionComponent<T>(ILogicElement element)
            where T : class, IExtensionComponent
        {
            return element.ConnectorComponent.AddOptionalComponent<T>();
        }

        public TComponent AddExtensionComponent<TComponent, TLogic>(ILogicElement element)
            where TComponent : class, IExtensionComponent
            where TLogic : class, IExtensionComponentLogic, new()
        {
            return element.ConnectorComponent.AddOptionalComponent<TComponent, TLogic>();
        }

        public ILogicRoot CreateBasicUI(int manualHeight, int minHeight, int maxHeight, UIRoot.Scaling scalingStyle)
        {
            return CreateUI("UI Root", BasicUICameraDepth, manualHeight, minHeight, maxHeight, scalingStyle);
        }

        public ILogicRoot CreateDialogUI(int manualHeight, int minHeight, int maxHeight, UIRoot.Scaling scalingStyle)
        {
            return CreateUI("Dialog UI Root", DialogUICameraDepth, manualHeight, minHeight, maxHeight, scalingStyle);
        }

        public ILogicRoot CreateChatUI(int manualHeight, int minHeight, int maxHeight, UIRoot.Scaling scaling)
        {
            return CreateUI("Chat UI Root", ChatUICameraDepth, manualHeight, minHeight, maxHeight, scaling);
        }

        /// <summary>
        /// The camera's orthographic size of 1 matches the UIRoot scale of 2 / height, so one unit
        /// under the root is one pixel of the virtual screen height. The camera clears depth only,
        /// so the game stays visible below the UI.
        /// </summary>
        private ILogicRoot CreateUI(string name, float cameraDepth, int manualHeight, int minHeight, int maxHeight, UIRoot.Scaling scalingStyle)
        {
            var root = new GameObject(name);
            root.layer = mLayer;
            root.AddComponent<UIRoot>();

            var cameraObject = new GameObject("Camera");
            cameraObject.layer = mLayer;
            cameraObject.transform.parent = root.transform;
            cameraObject.transform.localPosition = Vector3.zero;

            var camera = cameraObject.AddComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = 1f;
            camera.nearClipPlane = -10f;
            camera.farClipPlane = 10f;
            camera.cullingMask = 1 << mLayer;
            camera.clearFlags = CameraClearFlags.Depth;
            camera.depth = cameraDepth;

            var uiCamera = cameraObject.AddComponent<UICamera>();
            uiCamera.eventReceiverMask = 1 << mLayer;

            return new LogicRoot(root, manualHeight, minHeight, maxHeight, scalingStyle);
        }
    }
}
