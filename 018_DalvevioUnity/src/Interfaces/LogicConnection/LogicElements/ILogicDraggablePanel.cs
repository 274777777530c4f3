/*
 * Draggable panel around an NGUI UIScrollView with write-only horizontal and vertical scrollbars.
 * SetDragAmount takes x and y and whether to update the scrollbars, and one UpdateBounds overload
 * takes an Action named onBoundsUpdated. ExecuteDelayed also takes an Action.
 */
using System;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicDraggablePanel
  {
    ILogicScrollbar HorizontalScrollbar { set; }
    ILogicScrollbar VerticalScrollbar { set; }

    UIScrollView NGUIElement { get; }

    bool ShouldMoveHorizontally { get; }
    bool ShouldMoveVertically { get; }

    void SetDragAmount(float x, float y, bool updateScrollbars);
    void UpdateBounds(Action onBoundsUpdated);
    void UpdateBounds();
    void UpdateScrollbarPosition();

    void ResetPosition();

    void ExecuteDelayed(Action action);
  }
}
