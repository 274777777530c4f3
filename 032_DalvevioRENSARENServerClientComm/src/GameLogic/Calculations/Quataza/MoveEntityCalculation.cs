/*
 * Schedules a grid move of an entity by a fixed offset, handing PositionOffset to a
 * MoveEntityCalculationResult that applies it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class MoveEntityCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Relative shift added to the entity's grid position when the result is applied.
        /// </summary>
        public IntVector2D PositionOffset { get; set; }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new MoveEntityCalculationResult(entity, PositionOffset);
        }
    }
}
