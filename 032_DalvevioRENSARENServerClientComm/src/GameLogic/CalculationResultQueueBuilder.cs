/*
 * Builds a result queue in which source results run sequentially in Result. Each unbroken run of
 * entity results is grouped into one ParallelCalculationResultQueue, enqueued into Result when the
 * run starts. A source result ends the run, so the next entity result opens a new parallel queue.
 * For example, E1, E2, S, E3 gives Result [P(E1, E2), S, P(E3)].
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;
using JsonFx.Json;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class CalculationResultQueueBuilder : ACalculationResultQueueBuilder
    {
        /// <summary>
        /// True while CurrentQueue is an open parallel group.
        /// </summary>
        private bool mParallelOperation;

        public CalculationResultQueueBuilder(Gameworld.Entities.Entity actor)
            : base(actor)
        {

        }

        #region implemented abstract members of ACalculationResultQueueBuilder

        public override ICalculationResultQueueBuilder AddSourceResult(ICalculationResult calculationResult)
        {
            if (mParallelOperation)
            {
                // Closing the group sends this and later source results back to the root queue,
                // after the parallel queue.
                CurrentQueue = Result;
                mParallelOperation = false;
            }

            CurrentQueue.Enqueue(Actor, calculationResult);
            return this;
        }

        public override ICalculationResultQueueBuilder AddEntityResult(Gameworld.Entities.Entity entity, ICalculationResult calculationResult)
        {
            if (!mParallelOperation)
            {
                CurrentQueue = new ParallelCalculationResultQueue();
                // The parallel queue is placed into Result at this point, so its position relative
                // to source results follows call order.
                Result.Enqueue(Actor, CurrentQueue);
                mParallelOperation = true;
            }

            CurrentQueue.Enqueue(entity, calculationResult);
            return this;
        }

        #endregion
    }
}
