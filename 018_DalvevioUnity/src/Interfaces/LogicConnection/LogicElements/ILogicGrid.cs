/*
 * Element exposing an NGUI UIGrid. Panels are added singly or as a params batch, removed singly or
 * as a sequence, and Reposition takes no arguments. AdjustDepth and MaxPerLine are settable.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicGrid : ILogicElement
  {
    void Add(params IUserInterfaceBase[] panels);
    void Add(IUserInterfaceBase panel);

    void Remove(IUserInterfaceBase panel);

    void Remove(IEnumerable<IUserInterfaceBase> uiElements);

    void Reposition();

    UIGrid UIGrid { get; }
      bool AdjustDepth { get; set; }
      int MaxPerLine { get; set; }
  }
}
