/*
 * Connector wrapping a draggable camera. The camera can scroll to a relative position smoothly or
 * at once, update its bounds asynchronously, and compute an offset from a grid.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface IDraggableCameraLogicConnectionComponent : ILocalizedConnectorComponent
    {
        UIDraggableCamera UIDraggableCamera { get; }

        void ScrollToRelativePositionSmoothed(Vector2 position);

        void UpdateBoundsAsync();

        void ScrollToRelativePositionInstantly(Vector2 scrollFactor);

        void CalculateOffset(UIGrid uiGrid);
    }
}
