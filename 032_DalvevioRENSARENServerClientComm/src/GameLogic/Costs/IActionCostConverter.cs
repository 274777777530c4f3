/*
 * Computes how many standard actions must be converted into movement actions to cover the given
 * movement actions, using the status values in the container.
 */
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
    public interface IActionCostConverter : IComponent
    {
        int AmountOfStandardActionsThatNeedToBeConvertedToMovementActions(int movementActions, StatusValueContainer statusValueContainer);
    }
}
