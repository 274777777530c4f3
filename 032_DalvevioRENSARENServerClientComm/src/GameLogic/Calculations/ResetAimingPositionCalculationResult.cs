/*
 * A result whose only override builds the reset-aiming visualization for its target through the
 * supplied factory; it declares no state change of its own.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class ResetAimingPositionCalculationResult : ACalculationResult
    {
        public ResetAimingPositionCalculationResult(Gameworld.Entities.Entity target)
            : base(target)
        {
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return visualizationItemFactory.CreateResetAimingPositionVisualizationItem(Target);
        }
    }
}
