/*
 * Builds the result that gives an entity a world offset. The result targets the parameters'
 * executing entity, not the per-call entity, and carries the trajectory result that the source
 * workspace holds when this runs.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class AddWorldOffsetComponentCalculation : ASharedEntityCalculation
    {
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new AddWorldOffsetComponentCalculationResult(calculationParameters.ExecutingEntity,
                calculationParameters.SourceWorkspace.TrajectoryResult);
        }
    }
}
