/*
 * Turns an on or off rage state into a visualization item for the target through the factory. It
 * declares no state change of its own, so its effect lies in what the factory builds.
 */
#region

using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class SetRageStateCalculationResult : ACalculationResult
    {
        private readonly bool mState;

        public SetRageStateCalculationResult(Entity target, bool state)
            : base(target)
        {
            mState = state;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return visualizationItemFactory.CreateChangeRageStateAnimatorVisualization(Target, mState);
        }
    }
}
