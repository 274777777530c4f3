/*
 * Lets a selection state replace itself by handing its successor to the owner.
 */
namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface IActiveSelectionStateOwner
    {
        void ChangeState(IActiveSelectionState newState);
    }
}
