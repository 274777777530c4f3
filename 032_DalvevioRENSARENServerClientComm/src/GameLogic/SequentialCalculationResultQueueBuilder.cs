/*
 * Places every entity and source result into the current queue one after another, in call order,
 * with the actor as the target.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class SequentialCalculationResultQueueBuilder : ACalculationResultQueueBuilder
    {
        public SequentialCalculationResultQueueBuilder(Entity actor) : base(actor)
        {
        }

        public override ICalculationResultQueueBuilder AddEntityResult(
            Entity entity,
            ICalculationResult calculationResult)
        {
            // The entity argument is not used. The actor is passed as the enqueue target here, as
            // in AddSourceResult, so both kinds of result interleave in the order they are added.
            CurrentQueue.Enqueue(Actor, calculationResult);
            return this;
        }

        public override ICalculationResultQueueBuilder AddSourceResult(
            ICalculationResult calculationResult)
        {
            CurrentQueue.Enqueue(Actor, calculationResult);
            return this;
        }
    }
}
