/*
 * Element whose draggable panel is assigned through a write-only property.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicDragPanelContents : ILogicElement
  {
    ILogicDraggablePanel DraggablePanel { set; }
  }
}
