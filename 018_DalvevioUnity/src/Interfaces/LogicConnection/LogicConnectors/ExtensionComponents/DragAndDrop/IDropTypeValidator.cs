/*
 * Decides, for one dragged item, whether a drop target accepts it.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop
{
  public interface IDropTypeValidator
  {
    bool Validate(IDragObjectLogic item);
  }
}
