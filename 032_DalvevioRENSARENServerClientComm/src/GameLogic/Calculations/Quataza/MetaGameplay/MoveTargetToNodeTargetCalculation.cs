/*
 * Moves the source entity of an entity calculation onto that calculation's target node. It adds a
 * MoveToNodeTargetCalculationResult as a source result and passes RequiresNodeConnection through
 * to the node graph move.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    public class MoveTargetToNodeTargetCalculation : AnEntityCalculation
    {
        /// <summary>
        /// Will stop movement if AI and no connection is found
        /// </summary>
        public bool RequiresNodeConnection { get; set; } = true;

        [UsedImplicitly]
        public MoveTargetToNodeTargetCalculation()
        {
        }

        public override void ApplyTo(EntityCalculationParameters entityCalculationParameters)
        {
            // The source is the agent that moves, and the target is the destination node.
            entityCalculationParameters.ResultBuilder.AddSourceResult(new MoveToNodeTargetCalculationResult(entityCalculationParameters.Source, entityCalculationParameters.Target, RequiresNodeConnection));
        }
    }
}
