/*
 * A result queue whose entries are all applied as one group, with no early stop. Logic changes run
 * in enqueue order and their control-flow outcomes are merged into one. Visualization items are
 * collected into one ParallelVisualizationQueue.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class ParallelResultQueue : ICalculationResultQueue
    {
        /// <summary>
        /// When false, a Break from an entry never reaches the caller.
        /// </summary>
        private readonly bool mPropagateControlFlowResult;

        private List<ICalculationResult> mResults = new List<ICalculationResult>();

        public ParallelResultQueue(bool propagateControlFlowResult = true)
        {
            mPropagateControlFlowResult = propagateControlFlowResult;
        }

        public LogicStateResult ApplyLogicStateChanges(
            EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            // Starts as Continue, so an empty queue reports Continue.
            var overallCalculationEffect = new LogicStateResult
            {
                Result = ControlFlowResult.Continue
            };

            // Every entry is applied even after one returns Break. For [Continue, Break,
            // Continue], all three run and the overall result is Break, or Continue if propagation
            // is off. Only the Result member of each entry's outcome is read.
            for (int i = 0; i < mResults.Count; i++)
            {
                ICalculationResult calculationResult = mResults[i];
                var currentCalculationEffect =
                    calculationResult.ApplyLogicStateChanges(entitySystem, gameworldInstance);

                if (currentCalculationEffect.Result == ControlFlowResult.Break
                    && mPropagateControlFlowResult)
                {
                    overallCalculationEffect.Result = currentCalculationEffect.Result;
                }
            }

            return overallCalculationEffect;
        }

        public IVisualizationItem CreateVisualizationItem(
            IVisualizationItemFactory visualizationItemFactory)
        {
            // Created lazily, so null is returned when no entry yields an item.
            ParallelVisualizationQueue parallelVisualizationQueue = null;

            for (int i = 0; i < mResults.Count; i++)
            {
                ICalculationResult calculationResult = mResults[i];
                IVisualizationItem item =
                    calculationResult.CreateVisualizationItem(visualizationItemFactory);

                if (item != null)
                {
                    parallelVisualizationQueue = parallelVisualizationQueue
                                                 ?? new ParallelVisualizationQueue();
                    parallelVisualizationQueue.Enqueue(item);
                }
            }

            return parallelVisualizationQueue;
        }

        public void Enqueue(Entity target, ICalculationResult calculationResult)
        {
            // The target is not stored; entries are kept only in insertion order.
            mResults.Add(calculationResult);
        }
    }
}
