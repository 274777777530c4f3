/*
 * Lets a selection state hand its successor to the owner.
 */
namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface ISelectionStateOwner
    {
        void ChangeState(ISelectionState newState);
    }
}
