/*
 * Collects calculation results for one acting entity into a single queue that Build hands back.
 * The constructor points CurrentQueue at Result and enqueues the cost queue into Result first.
 * Cost results added later through AddSourceCostResult therefore land in that first slot, ahead of
 * anything subclasses enqueue through CurrentQueue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public abstract class ACalculationResultQueueBuilder : ICalculationResultQueueBuilder
    {
        protected readonly Entity Actor;

        protected readonly ICalculationResultQueue Result = new CalculationResultQueue(true);

        /// <summary>
        /// Subclasses enqueue through this queue; it starts out as Result.
        /// </summary>
        protected ICalculationResultQueue CurrentQueue;

        private readonly ICalculationResultQueue mCostQueue = new CalculationResultQueue(true);

        public ACalculationResultQueueBuilder(Entity actor)
        {
            Actor = actor;

            CurrentQueue = Result;

            Result.Enqueue(Actor, mCostQueue);
        }

        /// <summary>
        /// Returns the same instance on every call, so later Add calls still change a queue that
        /// was already handed out.
        /// </summary>
        public ICalculationResultQueue Build()
        {
            return Result;
        }

        public ICalculationResultQueueBuilder AddSourceCostResult(
            ICalculationResult calculationResult)
        {
            mCostQueue.Enqueue(Actor, calculationResult);
            return this;
        }

        public abstract ICalculationResultQueueBuilder AddEntityResult(
            Entity entity,
            ICalculationResult calculationResult);

        public abstract ICalculationResultQueueBuilder AddSourceResult(
            ICalculationResult calculationResult);
    }
}
