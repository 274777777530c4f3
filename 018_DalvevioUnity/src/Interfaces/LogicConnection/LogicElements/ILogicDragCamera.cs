/*
 * Localized element given a draggable camera through a write-only property.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicDragCamera : ILocalizedLogicElement
  {
    ILogicDraggableCamera DraggableCamera { set; }
  }
}
