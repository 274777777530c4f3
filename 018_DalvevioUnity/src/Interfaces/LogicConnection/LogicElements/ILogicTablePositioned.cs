/*
 * Declares exactly the same members as ILogicTable but doesn't inherit from it. An
 * ILogicTablePositioned can't be passed where an ILogicTable is expected, nor the other way round.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicTablePositioned : ILogicElement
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
