/*
 * Routes visualization events to a stack of handlers where only the most recently added handler
 * receives publications, so a nested subscriber shadows the outer one until it unsubscribes. Each
 * subscription records the adding thread's id next to the handler, and the two stacks are pushed
 * and popped together. Publishing with no subscriber throws InvalidOperationException. A
 * visualization unit is split into one event per contained visualization, and a single item gets a
 * fresh Guid.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Core.Compatibility.Logging;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback
{
    public class VisualizationPublisher : IVisualizationPublisher
    {
        /// <summary>
        /// Used to determine if a waited race condition is actually a race condition.
        /// </summary>
        private readonly int mMainThread;

        /// <summary>
        /// Stack of subscribers
        /// </summary>
        private readonly Stack<EventHandler<VisualizationSkillEventArgs>> mListenerStack = new Stack<EventHandler<VisualizationSkillEventArgs>>();

        /// <summary>
        /// Stack of threadIds where listeners have been queued from. Also a stack because visualization are made only
        /// in execution of events and may joint with other visualizations done somewhere else which is restored not yet.
        /// </summary>
        private readonly Stack<int> mListenerThread = new Stack<int>();

        public VisualizationPublisher()
        {
            // Captures the constructing thread; listeners registered from it never trigger the
            // thread-switch warning in the add accessor.
            mMainThread = Thread.CurrentThread.ManagedThreadId;
        }

        /// <summary>
        /// Event aggregating all subscribers
        /// </summary>
        public event EventHandler<VisualizationSkillEventArgs> OnActivityVisualization
        {
            add
            {
                var currentThreadId = Thread.CurrentThread.ManagedThreadId;
                if (mListenerThread.Count > 0)
                {
                    var registeredListenerThreadId = mListenerThread.Peek();
                    // Warns only when the top listener came from a thread other than the
                    // constructing one and the current thread differs from it. For example,
                    // constructed on thread 1 with the top listener from thread 5: adding from
                    // thread 7 warns, but adding from thread 5 does not, and nothing warns while
                    // the top listener came from thread 1.
                    if (registeredListenerThreadId != mMainThread && currentThreadId != registeredListenerThreadId)
                    {
                        Logger.Default.Warning($"{nameof(VisualizationPublisher)}.{nameof(OnActivityVisualization)}(): Possible race condition detected. " +
                                               $"You are switch between threads for listeners!");
                    }
                }
                mListenerStack.Push(value);
                mListenerThread.Push(currentThreadId);
            }
            remove
            {
                if (mListenerStack.Count > 0)
                {
                    // The top entry is popped even when it is not the given handler, so after an
                    // out-of-order removal the given handler stays on the stack.
                    if (mListenerStack.Peek() != value)
                    {
                        Logger.Default.Error($"{nameof(VisualizationPublisher)}, {nameof(OnActivityVisualization)}:" +
                                             $" You are poping a visualization publisher that wasn't on the top of the stack!");
                    }
                    mListenerStack.Pop();
                    mListenerThread.Pop();
                }
                else
                {
                    Logger.Default.Error($"{nameof(VisualizationPublisher)}.{nameof(OnActivityVisualization)}(): No listeners registered!");
                }
            }
        }

        public void Publish(VisualizationSkillEventArgs visualizationSkillEventArgs)
        {
            if (mListenerStack.Count > 0)
            {
                // Only the top handler is invoked; handlers below it receive nothing until those
                // above are removed.
                mListenerStack.Peek().Invoke(this, visualizationSkillEventArgs);
            }
            else
            {
                throw new InvalidOperationException("There is no Subscriber attached, visualizations are lost");
            }
        }

        public void Publish(VisualizationUnit visualizationUnit)
        {
            foreach (var idVisualization in visualizationUnit.Visualizations)
            {
                Publish(new VisualizationSkillEventArgs(idVisualization.Id, idVisualization.Visualization));
            }
        }

        public void Publish(IVisualizationItem visualizationItem)
        {
            if (visualizationItem != null)
            {
                Publish(new VisualizationSkillEventArgs(Guid.NewGuid(), visualizationItem));
            }
        }
    }
}
