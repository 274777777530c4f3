using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
    /// <summary>
    /// An action cost converter that does not convert.
    /// </summary>
    public class NoConversionActionCostConverter : IActionCostConverter, IComponent
    {
        /// <inheritdoc />
        public int AmountOfStandardActionsThatNeedToBeConvertedToMovementActions(
            int movementActions,
            StatusValueContainer statusValueContainer)
        {
            // Movement costs are always paid in full from the movement pool.
            return 0;
        }
    }
}
