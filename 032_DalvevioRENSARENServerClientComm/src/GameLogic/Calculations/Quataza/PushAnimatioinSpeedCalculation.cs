/*
 * Creates one result for each entity passed to GenerateCalculationResult, and that result's only
 * override asks the visualization factory for a push-animation-speed visualization of the entity.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class PushAnimationSpeedCalculation : ASharedEntityCalculation
    {
        [UsedImplicitly]
        public PushAnimationSpeedCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            return new PushAnimationSpeedCalculationResult(entity);
        }
    }

    public class PushAnimationSpeedCalculationResult : ACalculationResult
    {
        public PushAnimationSpeedCalculationResult(Entity target) : base(target)
        {
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // The target given to the constructor is the entity the visualization is built for.
            return visualizationItemFactory.CreatePushAnimationSpeedVisualization(Target);
        }
    }
}
