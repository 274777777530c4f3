/*
 * Collects calculation results per target entity, giving each entity its own
 * CalculationResultQueue. The collection is itself an ICalculationResult, so it can be nested
 * inside other queues. Applying runs every per-target queue, and visualizing merges their items
 * into one parallel item.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class ParallelCalculationResultQueue : ICalculationResultQueue, ICalculationResult
    {
        /// <summary>
        /// Dictionary enumeration order is not specified, so the order in which targets are applied
        /// or visualized should not be relied on.
        /// </summary>
        private readonly Dictionary<Entity, CalculationResultQueue> mInnerDictionary;

        public ParallelCalculationResultQueue()
        {
            mInnerDictionary = new Dictionary<Entity, CalculationResultQueue>();
        }

        public void Enqueue(Entity target, ICalculationResult calculationResult)
        {
            if (mInnerDictionary.ContainsKey(target) == false)
            {
                // The per-target queue is created lazily on the first result for that entity.
                // Later results for the same entity append to it in call order.
                mInnerDictionary[target] = new CalculationResultQueue(true);
            }

            mInnerDictionary[target].Enqueue(target, calculationResult);
        }

        public LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // Every per-target queue is applied even after one returns Break. Break is sticky:
            // once any queue breaks, the combined result stays Break.
            var result = new LogicStateResult {Result = ControlFlowResult.Continue};

            foreach (var resultQueue in mInnerDictionary)
            {
                var logicStateResult = resultQueue.Value.ApplyLogicStateChanges(entitySystem, gameworldInstance);
                if (logicStateResult.Result == ControlFlowResult.Break)
                {
                    result.Result = logicStateResult.Result;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null if no target yields an item and the single item itself if exactly one does.
        /// Only from a second item onward is a ParallelVisualizationQueue created. Example: targets
        /// yielding A, null, C give a parallel queue holding A (via Add) and C (via Enqueue).
        /// </summary>
        public IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback.ParallelVisualizationQueue parallelVisualizationQueue = null;
            IVisualizationItem firstItem = null;

            foreach (var resultQueue in mInnerDictionary)
            {
                var visualizationItem = resultQueue.Value.CreateVisualizationItem(visualizationItemFactory);
                if (visualizationItem != null)
                {
                    if (firstItem != null)
                    {
                        if (parallelVisualizationQueue == null)
                        {
                            parallelVisualizationQueue = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback.ParallelVisualizationQueue();
                            parallelVisualizationQueue.Add(firstItem);
                        }

                        parallelVisualizationQueue.Enqueue(visualizationItem);
                    }
                    else
                    {
                        firstItem = visualizationItem;
                    }
                }
            }


            // The cast lets the null-coalescing operator pick between the parallel queue and the
            // lone first item.
            return (IVisualizationItem)parallelVisualizationQueue ?? firstItem;
        }
    }
}
