/*
 * Localized draggable camera. Its viewport bounds come from two game objects for top-left and
 * bottom-right, and ScrollTo takes a scroll factor with optional smoothing. Scrollbar size and
 * position are passed as relative vectors, and OnScrollbarMoved carries ScrollEventArgs.
 * CalculateOffset takes an NGUI UIGrid.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicDraggableCamera : ILocalizedLogicElement
  {
    IDraggableCameraLogicConnectionComponent ConnectorComponent { get; }

    void SetViewportBounds(ILogicGameObject topLeft, ILogicGameObject bottomRight);

    void ScrollTo(Vector2 scrollFactor, bool smoothed);
    void UpdateScrollBar(Vector2 relativeScrollBarSize, Vector2 relativeScrollBarPosition);

    void UpdateBounds();

    event EventHandler<ScrollEventArgs> OnScrollbarMoved;

    void CalculateOffset(UIGrid uiGrid);
  }
}
