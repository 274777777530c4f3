/*
 * Contract for the logic behind a drop target. It exposes its drag and drop connection, raises
 * enter, leave and drop notifications, and asks subscribers through bool-returning events whether
 * a drop is valid and whether to swap. Each Invoke method takes the same argument type as its
 * matching event.
 */
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop
{
  public interface IDropTargetLogic : IExtensionComponentLogic
  {
    IDropTarget DragAndDropConnection { get; }
    /// <summary>
    /// Pairs with OnIsValidDropOperation, whose delegate returns bool, so subscribers' answers
    /// decide the result.
    /// </summary>
    bool InvokeOnIsValidDropOperation(DropArguments args);
    bool InvokeOnShouldSwapOperation(SwapArguments args);
    void InvokeOnDragEnter(DragObjectArguments args);
    void InvokeOnDragLeave(DragObjectArguments args);
    void InvokeOnDragDrop(DropArguments args);
    event OnDragEnterDelegate OnDragEnter;
    event OnDragLeaveDelegate OnDragLeave;
    event OnDragDropDelegate OnDragDrop;
    event OnIsValidDropOperationDelegate OnIsValidDropOperation;
    event OnShouldSwapOperationDelegate OnShouldSwapOperation;
  }
}
