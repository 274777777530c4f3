/*
 * Adapts an NGUI UIDraggableCamera to a logic element. Awake caches the camera component and its
 * drag scale. Each LateUpdate then reports scroll bar size and position to the logic connector,
 * recomputes bounds if UpdateBoundsAsync asked for it, disables dragging on any axis whose content
 * does not exceed the view, and applies a pending scroll. Positions are given as relative factors
 * across the scroll limit rectangle. That rectangle is the content bounds inset by half the
 * camera's world size on every side, so the view stays inside the content.
 */
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
    [UnityEngine.AddComponentMenu("NGUI/ToLogic/DraggableCamera Connector")]
    public class DraggableCameraLogicConnectionComponent : AnLogicConnectionComponent, IDraggableCameraLogicConnectionComponent
    {
        public override string TemplateName
        {
            get { return "DraggableCamera";}
        }

        private Vector2? mScrollToAsync;
        private bool mUpdateBounds;
        /// <summary>
        /// This is the drag scale read in Awake. LateUpdate restores it on each axis whenever that
        /// axis becomes scrollable again.
        /// </summary>
        private Vector2 mChachedScrollScales;

        public UIDraggableCamera UIDraggableCamera { get; private set; }

        public void InitializeFromLocalization()
        {
        }

        public string LocalizationReference { get; set; }

        protected override void Awake()
        {
            base.Awake();
            UIDraggableCamera = GameObject.GetComponent<UIDraggableCamera>();
            mChachedScrollScales = UIDraggableCamera.scale;
        }

        protected override void Disable()
        {
        }

        protected override void Enable()
        {
        }

        private void LateUpdate()
        {
            // This is the typed property declared below. It is null when there is no connector or
            // when the connector is not an ILogicDraggableCamera.
            if (LogicConnector != null)
            {
                LogicConnector.UpdateScrollBar(RelativeScrollBarSize, RelativeScrollBarPosition);
            }

            if (mUpdateBounds)
            {
                // Bounds are recalculated from rootForBounds once per request, in the first
                // LateUpdate after UpdateBoundsAsync.
                UIDraggableCamera.Bounds = NGUIMath.CalculateAbsoluteWidgetBounds(UIDraggableCamera.rootForBounds);
                mUpdateBounds = false;
            }

            // An axis whose scroll limit is zero or negative gets scale 0, so it cannot be
            // dragged. For example, content 8 wide with a camera 10 wide gives a limit of 8 - 10 =
            // -2, so the x scale becomes 0.
            UIDraggableCamera.scale.x = ScrollLimitSize.x > 0 ? mChachedScrollScales.x : 0;
            UIDraggableCamera.scale.y = ScrollLimitSize.y > 0 ? mChachedScrollScales.y : 0;

            HandleScrolling();
        }

        private void HandleScrolling()
        {
            if (!mScrollToAsync.HasValue)
            {
                return;
            }

            transform.position = GetPositionFromRelativePosition(mScrollToAsync.Value);
            mScrollToAsync = null;
        }

        /// <summary>
        /// No interpolation happens here. The target is only stored, and the next LateUpdate jumps
        /// there in one step; a later call before then replaces it.
        /// </summary>
        public void ScrollToRelativePositionSmoothed(Vector2 position)
        {
            mScrollToAsync = position;
        }

        public void UpdateBoundsAsync()
        {
            mUpdateBounds = true;
        }

        /// <summary>
        /// Moves at once, using the bounds and camera size as they are now.
        /// </summary>
        public void ScrollToRelativePositionInstantly(Vector2 scrollFactor)
        {
            transform.position = GetPositionFromRelativePosition(scrollFactor);
        }

        /// <summary>
        /// Sets the camera's local x to cellWidth times the number of the grid's direct children,
        /// halved, and capped at half of (screen width - 20). For example, cellWidth 100 with 5
        /// children gives 250, which a 420-pixel-wide screen caps at 200.
        /// </summary>
        public void CalculateOffset(UIGrid uiGrid)
        {
            var childWidth = uiGrid.cellWidth;
            var childCount = uiGrid.transform.Cast<UnityEngine.Transform>().Count();

            var totalWidth = childWidth * childCount/2f;
            var screenWidth = (UnityEngine.Screen.width - 20)/2f;

            if (totalWidth > screenWidth)
            {
                totalWidth = screenWidth;
            }

            UIDraggableCamera.transform.localPosition = new UnityEngine.Vector3(totalWidth, UIDraggableCamera.transform.localPosition.y, UIDraggableCamera.transform.localPosition.z);
        }

        private Vector3 GetPositionFromRelativePosition(Vector2 relativePosition)
        {
            // Factor (0,0) maps to ScrollLimitBottomLeft and (1,1) to ScrollLimitTopRight. For
            // example, with a limit starting at x 5 and 20 wide, x factor 0.5 gives 5 + 10 = 15. z
            // is kept from the current position.
            var relativePositionInLimits = new Vector2(relativePosition.x * ScrollLimitSize.x, relativePosition.y * ScrollLimitSize.y) + ScrollLimitBottomLeft;
            return new Vector3(relativePositionInLimits.x, relativePositionInLimits.y, transform.position.z);
        }

        private Vector2 RelativeScrollBarSize
        {
            // Gives the fraction of the content visible on each axis; a camera 10 wide over
            // content 40 wide gives 0.25.
            get { return new Vector2(CameraSizeWorld.x / ContentSize.x, CameraSizeWorld.y / ContentSize.y); }
        }

        private Vector2 RelativeScrollBarPosition
        {
            get
            {
                // This is the inverse of GetPositionFromRelativePosition. The camera centre is
                // measured from the bottom-left limit and divided by the limit size, giving 0 at
                // one end and 1 at the other.
                var centeredCameraPosition = CameraCenterWorld - ScrollLimitBottomLeft;
                return new Vector2(centeredCameraPosition.x / ScrollLimitSize.x, centeredCameraPosition.y / ScrollLimitSize.y);
            }
        }

        private Vector2 ScrollLimitSize
        {
            get { return ScrollLimitTopRight - ScrollLimitBottomLeft; }
        }
        
        private Vector2 ScrollLimitTopRight
        {
            // The camera centre may approach a content edge only to within half the view, so the
            // whole view stays over the content.
            get { return ContentTopRight - CameraSizeWorld*0.5f; }
        }
        
        private Vector2 ScrollLimitBottomLeft
        {
            get { return ContentBottomLeft + CameraSizeWorld*0.5f; }
        }
        
        private Vector2 CameraCenterWorld
        {
            get { return (CameraTopRightWorld + CameraBottomLeftWorld)*0.5f; }
        }
        
        private Vector2 CameraSizeWorld
        {
            get { return CameraTopRightWorld - CameraBottomLeftWorld; }
        }
        
        private Vector2 CameraBottomLeftWorld
        {
            // Converts the bottom-left corner of this Camera's viewport rect from screen pixels to
            // world space, with the screen point's z at 0.
            get { return (Vector2)camera.ScreenToWorldPoint(new Vector3(camera.rect.xMin*Screen.width, (camera.rect.yMin)*Screen.height)); }
        }
        
        private Vector2 CameraTopRightWorld
        {
            get { return (Vector2)camera.ScreenToWorldPoint(new Vector3(camera.rect.xMax*Screen.width, (camera.rect.yMax)*Screen.height)); }
        }
        
        private Vector2 ContentSize
        {
            get { return ContentTopRight - ContentBottomLeft; }
        }

        private Vector2 ContentBottomLeft
        {
            get { return new Vector2(UIDraggableCamera.Bounds.min.x, UIDraggableCamera.Bounds.min.y); }
        }

        private Vector2 ContentTopRight
        {
            get
            {
                return new Vector2(UIDraggableCamera.Bounds.max.x, UIDraggableCamera.Bounds.max.y);
            }
        }

        /// <summary>
        /// Hides the base property with a typed view. The cast yields null for any other connector
        /// type.
        /// </summary>
        private Interfaces.LogicConnection.LogicElements.ILogicDraggableCamera LogicConnector
        {
            get { return base.LogicConnector as Interfaces.LogicConnection.LogicElements.ILogicDraggableCamera; }
        }
    }
}
