/*
 * Table of panels: they can be added singly, as a batch or first, moved to the end, shown or
 * hidden one by one, removed, or all cleared. AddSpacing and Reposition take no arguments.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicTable : ILogicElement
  {
    void Reposition();

    void Add(IUserInterfaceBase panel);
    void Remove(IUserInterfaceBase panels);
    void ClearAllContent();
    void Add(params IUserInterfaceBase[] panels);
    void SetElementVisibility(IUserInterfaceBase panel, bool isVisible);
    void AddFirst(IUserInterfaceBase panel);
    void MoveElementToEnd(IUserInterfaceBase panel);
    void AddSpacing();
  }
}
