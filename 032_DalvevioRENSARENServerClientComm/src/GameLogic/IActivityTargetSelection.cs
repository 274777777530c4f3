/*
 * Exposes the selection kind an activity target uses.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
  public interface IActivityTargetSelection
  {
    ActivitySelectionType SelectionType { get; }
  }
}
