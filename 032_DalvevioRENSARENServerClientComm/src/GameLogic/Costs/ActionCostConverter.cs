/*
 * Default converter: any movement beyond the agent's current MovementActions pool is paid with
 * standard actions, one for one.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
    /// <summary>
    /// The standard <see cref="IActionCostConverter" />.
    /// </summary>
    public class ActionCostConverter : IActionCostConverter, IComponent
    {
        /// <inheritdoc />
        public int AmountOfStandardActionsThatNeedToBeConvertedToMovementActions(
            int movementActions,
            StatusValueContainer statusValueContainer)
        {
            // The pool is cast to int, which drops any fraction. A pool of 2.7 against 4 requested
            // movement actions gives 4 − 2 = 2 to convert; a pool that covers the request gives 0.
            int movementActionsPoolValue = (int) statusValueContainer[GameLogicIDs.AgentStatusValues.MovementActions].Value;
            if (movementActionsPoolValue < movementActions)
            {
                return movementActions - movementActionsPoolValue;
            }

            return 0;
        }
    }
}
