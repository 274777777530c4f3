/*
 * Ordered list of calculation results that are applied one after another. Results queued by one
 * entry are inserted directly after it, and processing stops at the first Break. While each result
 * is applied, the visualization it produces is captured in a per-result map.
 * CreateVisualizationItem later merges those captures with each result's own item into one
 * visualization. It reads the map and the breakpoint recorded by ApplyLogicStateChanges, then
 * clears the map, so it must be called after that method.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class CalculationResultQueue : ICalculationResultQueue
    {
        /// <summary>
        /// When true, a Break is passed up to the caller. When false, the Break still stops this
        /// queue but the caller receives Continue.
        /// </summary>
        private readonly bool mPropagateControlFlowResult;
        private readonly List<ICalculationResult> mInnerQueue;
        /// <summary>
        /// The result that caused the last Break, or null. CreateVisualizationItem stops after it
        /// so that results never applied are not visualized.
        /// </summary>
        private ICalculationResult mLatestBreakpoint;
        private readonly Dictionary<ICalculationResult, IVisualizationQueue> mVisualizationQueues = new Dictionary<ICalculationResult, IVisualizationQueue>();

        public CalculationResultQueue(bool propagateControlFlowResult = true)
        {
            mPropagateControlFlowResult = propagateControlFlowResult;
            mInnerQueue = new List<ICalculationResult>();
        }

        /// <summary>
        /// The target is ignored. Results are kept in insertion order only.
        /// </summary>
        public void Enqueue(Entity target, ICalculationResult calculationResult)
        {
            mInnerQueue.Add(calculationResult);
        }

        public LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // Cleared at the start so a breakpoint from an earlier run cannot cut off
            // visualization.
            mLatestBreakpoint = null;

            // Count is re-read on every pass because InsertRange below grows the list during
            // iteration.
            for (var i = 0; i < mInnerQueue.Count; i++)
            {
                var calculationResult = mInnerQueue[i];
                // A new collector wraps each single application, so the visualization queue it
                // returns belongs only to that result.
                using (var itemCollector = new VisualizationItemCollector(gameworldInstance))
                {
                    var queueResult = calculationResult.ApplyLogicStateChanges(entitySystem, gameworldInstance);

                    // collect the visualization
                    var visualizationQueue = itemCollector.FetchVisualizationQueue();
                    if (visualizationQueue != null)
                    {
                        // Dictionary.Add throws if the same result instance already has an entry,
                        // for example when it was applied twice without CreateVisualizationItem in
                        // between.
                        mVisualizationQueues.Add(calculationResult, visualizationQueue);
                    }

                    // check control flow
                    if (queueResult.Result == ControlFlowResult.Break)
                    {
                        // Entries after this one stay in the list unapplied.
                        mLatestBreakpoint = calculationResult;
                        return mPropagateControlFlowResult
                            ? new LogicStateResult { Result = queueResult.Result }
                            : LogicStateResult.Continue;
                    }

                    // add the nested results
                    if (queueResult.QueuedResults != null)
                    {
                        // Insertion at i + 1 makes nested results run depth-first. With [A, B],
                        // where A queues [A1, A2], the list becomes [A, A1, A2, B] and A1 runs
                        // next.
                        mInnerQueue.InsertRange(i + 1, queueResult.QueuedResults);
                    }
                }
            }
            return LogicStateResult.Continue;
        }

        public IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            VisualizationQueue queue = null;
            IVisualizationItem item = null;
            // Walks the list in application order, including nested results inserted during
            // application.
            foreach (var calculationResult in mInnerQueue)
            {
                IVisualizationQueue visualizationQueue;
                // For each result, the visualization captured while applying it comes before the
                // item the result creates itself.
                if (mVisualizationQueues.TryGetValue(calculationResult, out visualizationQueue))
                {
                    // The first item found is kept bare. When a second appears, a
                    // VisualizationQueue is created holding the first and the rest are appended.
                    // One item is therefore returned directly and several are returned wrapped.
                    if (item != null)
                    {
                        (queue ?? (queue = new VisualizationQueue("") { item })).Enqueue(visualizationQueue);
                    }
                    else
                    {
                        item = visualizationQueue;
                    }
                }

                var result = calculationResult.CreateVisualizationItem(visualizationItemFactory);
                if (result != null)
                {
                    if (item != null)
                    {
                        (queue ?? (queue = new VisualizationQueue("") { item })).Enqueue(result);
                    }
                    else
                    {
                        item = result;
                    }
                }

                // Stops right after the breaking result, matching where application stopped.
                if(calculationResult == mLatestBreakpoint)
                {
                    break;
                }
            }

            // Cleared so a later apply run can add entries for the same result instances again.
            mVisualizationQueues.Clear();

            return queue ?? item;
        }
    }
}
