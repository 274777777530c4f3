using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.Wrapper;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
    /// <summary>
    /// Root of one UI: the GameObject with NGUI's UIRoot and, below it, the UI camera. Anchors are
    /// created as children of the root, and panels are attached to them. Every panel attached here
    /// reports its mouse enter and leave to the root, which tracks whether the mouse is over the UI.
    /// </summary>
    public class LogicRoot : ILogicRoot
    {
        private readonly GameObject mRoot;

        /// <summary>
        /// The UIAnchor object that carries each anchor wrapper created by CreateAnchor; the
        /// wrapper itself holds the child that applies the absolute offset.
        /// </summary>
        private readonly Dictionary<IAnchorWrapper, GameObject> mAnchorObjects = new Dictionary<IAnchorWrapper, GameObject>();

        private readonly List<IAnchorWrapper> mAnchors = new List<IAnchorWrapper>();

        public event EventHandler<FocusEventArgs> OnFocusElement;

        /// <summary>
        /// Uses the UIRoot on root, or adds one, and applies the scaling settings to it. The camera
        /// is the first one found below root.
        /// </summary>
        public LogicRoot(GameObject root, int manualHeight, int minHeight, int maxHeight, UIRoot.Scaling scalingStyle)
        {
            mRoot = root;
            var uiRoot = root.GetComponent<UIRoot>();
            if (uiRoot == null)
            {
                uiRoot = root.AddComponent<UIRoot>();
            }
            uiRoot.manualHeight = manualHeight;
            uiRoot.minimumHeight = minHeight;
            uiRoot.maximumHeight = maxHeight;
            uiRoot.scalingStyle = scalingStyle;

            Camera = root.GetComponentInChildren<Camera>();
        }

        public Camera Camera { get; private set; }

        /// <summary>
        /// True while the mouse is over an element of a panel of this root.
        /// </summary>
        public bool FocusedElement { get; private set; }

        /// <summary>
        /// A panel that has no instance yet is loaded and initialized under the anchor; one that
        /// exists already is moved to the anchor.
        /// </summary>
        public void AttachPanelToAnchor(IUserInterfaceBase userInterface, IAnchorWrapper anchor)
        {
            if (userInterface.IsValid)
            {
                userInterface.AttachToAnchor(anchor);
            }
            else
            {
                userInterface.InitializeWithAnchor(anchor.GameObject, HandleFocus);
            }
        }

        public void Destroy(IUserInterfaceBase userInterface)
        {
            userInterface.Dispose();
        }

        public void SetDontDestroyOnLoad()
        {
            Object.DontDestroyOnLoad(mRoot);
        }

        public IAnchorWrapper CreateAnchor(UIAnchor.Side side, Vector2 relativeOffset, UIWidget widgetContainer, Vector2 absoluteOffset)
        {
            return CreateAnchor("Anchor" + side, side, relativeOffset, absoluteOffset, widgetContainer, 0f);
        }

        public IAnchorWrapper CreateAnchor(UIAnchor.Side side, Vector2 relativeOffset)
        {
            return CreateAnchor(side, relativeOffset, null, Vector2.zero);
        }

        public IAnchorWrapper CreateAnchor(string anchorName, UIAnchor.Side side, Vector2 relativeOffset, Vector2 absoluteOffset)
        {
            return CreateAnchor(anchorName, side, relativeOffset, absoluteOffset, null, 0f);
        }

        public IAnchorWrapper CreateAnchor(string anchorName, UIAnchor.Side side, Vector2 relativeOffset, Vector2 absoluteOffset, UIWidget widgetContainer)
        {
            return CreateAnchor(anchorName, side, relativeOffset, absoluteOffset, widgetContainer, 0f);
        }

        /// <summary>
        /// The UIAnchor object keeps to the side of widgetContainer, or of the screen when it is
        /// null, and sits at zOffset. The returned wrapper holds its child, which is moved by the
        /// absolute offset in UI units.
        /// </summary>
        public IAnchorWrapper CreateAnchor(string anchorName, UIAnchor.Side side, Vector2 relativeOffset, Vector2 absoluteOffset, UIWidget widgetContainer, float zOffset)
        {
            var anchorObject = CreateChild(mRoot, anchorName);
            anchorObject.transform.localPosition = new Vector3(0f, 0f, zOffset);

            var uiAnchor = anchorObject.AddComponent<UIAnchor>();
            uiAnchor.uiCamera = Camera;
            uiAnchor.side = side;
            uiAnchor.relativeOffset = relativeOffset;
            uiAnchor.container = widgetContainer;

            var wrapper = new DynamicAnchorWrapper(CreateChild(anchorObject, "Offset"), true);
            wrapper.Widget = widgetContainer;
            wrapper.AbsoluteOffset = absoluteOffset;

            mAnchorObjects.Add(wrapper, anchorObject);
            mAnchors.Add(wrapper);
            return wrapper;
        }

        public IAnchorWrapper CreateGameObjectAnchor(GameObject target, Camera gameCamera, Vector3 offset, float anchorZOffset)
        {
            var anchorObject = CreateChild(mRoot, target.name + "Anchor");

            var updater = anchorObject.AddComponent<GameObjectAnchorUpdater>();
            updater.Target = target.transform;
            updater.GameCamera = gameCamera;
            updater.UICamera = Camera;
            updater.Offset = offset;
            updater.ZOffset = anchorZOffset;
            // Placed at once, so a panel attached now does not show at the root for a frame.
            updater.UpdatePosition();

            var wrapper = new DynamicAnchorWrapper(anchorObject, true);
            mAnchors.Add(wrapper);
            return wrapper;
        }

        public void Enable()
        {
            mRoot.SetActive(true);
        }

        public void Disable()
        {
            mRoot.SetActive(false);
        }

        /// <summary>
        /// Destroys the anchor's objects; anchors of other roots are ignored apart from their own
        /// Dispose.
        /// </summary>
        public void DestroyAnchor(IAnchorWrapper anchorWrapper)
        {
            anchorWrapper.Dispose();
            mAnchors.Remove(anchorWrapper);

            GameObject anchorObject;
            if (mAnchorObjects.TryGetValue(anchorWrapper, out anchorObject))
            {
                mAnchorObjects.Remove(anchorWrapper);
                Object.Destroy(anchorObject);
            }
        }

        /// <summary>
        /// Destroys every anchor that is left, then the root with its camera.
        /// </summary>
        public void Dispose()
        {
            foreach (var anchor in mAnchors.ToList())
            {
                DestroyAnchor(anchor);
            }
            Object.Destroy(mRoot);
        }

        /// <summary>
        /// Panels report a lost focus when the mouse leaves one of their elements and a gained
        /// focus when it enters one.
        /// </summary>
        private void HandleFocus(object sender, FocusEventArgs args)
        {
            FocusedElement = !args.LostFocus;

            var handler = OnFocusElement;
            if (handler != null)
            {
                handler(sender, args);
            }
        }

        private static GameObject CreateChild(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.layer = parent.layer;
            child.transform.parent = parent.transform;
            child.transform.localPosition = Vector3.zero;
            child.transform.localRotation = Quaternion.identity;
            child.transform.localScale = Vector3.one;
            return child;
        }
    }
}
