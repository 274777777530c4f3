/*
 * Acts on visualization only. It produces an item that enables or disables idle barks for the
 * target, using the flag fixed when the result was constructed.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SetIdleBarksEnabledCalculationResult : ACalculationResult
    {
        private readonly bool mEnabled;

        public SetIdleBarksEnabledCalculationResult(Entity target, bool enabled)
            : base(target)
        {
            mEnabled = enabled;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return visualizationItemFactory.CreateSetIdleBarkEnabledVisualizationItem(Target, mEnabled);
        }
    }
}
