/*
 * Plays queued visualization items one after another, driven by Update calls while the queue is
 * running. The head of the queue is the current item: it is peeked and started, and dequeued only
 * when it finishes, throws, or is judged stuck. Items that finish inside Start are dropped at once
 * and the next one is started in the same call. Update also tracks how long the innermost nested
 * item has stayed the same. After 10 seconds without change, for an item that is not allowed to
 * time out, the queue logs an error and ends that inner item, or drops the whole current item if
 * it cannot.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class ContinuousVisualizationItemQueue : IContinuousVisualizationItemQueue
    {
        private const float STUCK_TIME = 10f;
        private const float INNERITEM_UPDATE_TIME = 1f;
        private bool mIsRunning;
        /// <summary>
        /// Once set, stuck timing stops until NextVisualizationItem resets it for the next item, so
        /// each item is reported at most once.
        /// </summary>
        private bool mLoggedStuck = false;
        /// <summary>
        /// Seconds the current innermost item has stayed unchanged; it is reset whenever the
        /// innermost item changes.
        /// </summary>
        private float mPassedTime;
        private float mPassedUpdateTime = 0f; //don't update innerItem every fixedDeltaTime
        private IVisualizationItem mCurrentInnerItem;
        private readonly Queue<IVisualizationItem> mVisualizationItems = new Queue<IVisualizationItem>();

        public IVisualizationItem CurrentVisualizationItem { get; private set; }

        public void Update(IDeltaTime delta)
        {
            if (!mIsRunning)
            {
                return;
            }

            // With no current item, this call only tries to start one. Timing begins on the next
            // Update.
            if (CurrentVisualizationItem == null)
            {
                NextVisualizationItem();
                return;
            }

            if (CurrentVisualizationItem.IsFinished())
            {
                VisualizationItemFinished();
                NextVisualizationItem();
            }

            // Example: with a fixed delta of 0.02 s the inner item is sampled about every 1.02 s.
            // A stuck item is reported once mPassedTime has passed 10 s since the last change of
            // the innermost item.
            if (!mLoggedStuck)
            {
                mPassedTime += delta.FixedDeltaTime;
                mPassedUpdateTime += delta.FixedDeltaTime;
                if (mPassedUpdateTime > INNERITEM_UPDATE_TIME)
                {
                    mPassedUpdateTime = 0f;
                    var newInnerItem = GetCurrentInnerItem(CurrentVisualizationItem);
                    // A change of the innermost item counts as progress and restarts the stuck
                    // timer.
                    if (newInnerItem != mCurrentInnerItem)
                    {
                        mPassedTime = 0;
                        mCurrentInnerItem = newInnerItem;
                    }
                }

                // Only AVisualizationItem chains give a non-null inner item, so other item types
                // are never timed out here.
                if (mCurrentInnerItem != null && !mCurrentInnerItem.IsAllowedToTimeout() && mPassedTime > STUCK_TIME)
                {
                    mLoggedStuck = true;
                    Logger.Default.Error("Current visualization took longer than {0} seconds, maybe it is stuck", STUCK_TIME);
                    Logger.Default.Warning(CurrentVisualizationItem.ToString());
                    VisualizationQueueLogger.Instance?.VisualizationTimedOut(mCurrentInnerItem);
                    // First the stuck inner item is ended so that its parent can continue. If no
                    // inner item can be found, the whole current item is dropped and the next one
                    // started.
                    var success = ContinueItem(CurrentVisualizationItem);
                    if (!success)
                    {
                        VisualizationItemFinished();
                        NextVisualizationItem();
                    }
                }
            }
        }

        /// <summary>
        /// Follows GetInnerItem down the nesting until it returns null. The deepest
        /// AVisualizationItem is returned, or null when the given item or a nested one is not an
        /// AVisualizationItem.
        /// </summary>
        private IVisualizationItem GetCurrentInnerItem(IVisualizationItem item)
        {
            if (item is AVisualizationItem)
            {
                var innerItem = (item as AVisualizationItem).GetInnerItem();
                if (innerItem != null)
                {
                    return GetCurrentInnerItem(innerItem);
                }
                return item;
            }
            return null;
        }

        /// <summary>
        /// manually ends the innermost visualization item and lets the queue continue to the next element
        /// only possible for items of the type AVisualizationItem
        /// </summary>
        /// <param name="currentItem"></param>
        /// <returns>true if the item was identified and ended</returns>
        private bool ContinueItem(IVisualizationItem currentItem)
        {
            // The innermost item is looked up again here, not taken from mCurrentInnerItem, so it
            // reflects the current item at this moment.
            var currentInnerItem = GetCurrentInnerItem(currentItem);
            if (currentInnerItem != null && currentInnerItem is AVisualizationItem)
            {
                (currentInnerItem as AVisualizationItem).End();
                return true;
            }
            return false;
        }

        public void EnqueueLazy(Func<IVisualizationItem> createFunc, string debugHint = "")
        {
            // The factory is wrapped in a LazyVisualizationItem and queued like any other item.
            // The debug hint goes to the wrapper.
            mVisualizationItems.Enqueue(new LazyVisualizationItem(createFunc, debugHint));
        }

        public void Enqueue(IVisualizationItem visualizationItem)
        {
            mVisualizationItems.Enqueue(visualizationItem);
        }

        public void Stop()
        {
            // Stopping keeps the queue contents and the current item. Update and the start loop
            // just stop advancing until Start is called.
            mIsRunning = false;
        }

        public void Start()
        {
            mIsRunning = true;
        }

        private void NextVisualizationItem()
        {
            // The loop keeps starting items until one is still running, the queue is empty, or the
            // queue is stopped. Items that finish at once or throw are removed on each pass.
            while (mVisualizationItems.Count > 0 && mIsRunning)
            {
                mLoggedStuck = false;
                mPassedTime = 0;
                mPassedUpdateTime = 0f;
                // Peek, not Dequeue: the running item stays at the head until
                // VisualizationItemFinished removes it.
                CurrentVisualizationItem = mVisualizationItems.Peek();

                try
                {
                    CurrentVisualizationItem.Start();

                    if (CurrentVisualizationItem.IsFinished())
                    {
                        VisualizationItemFinished();
                    }
                    else
                    {
                        break;
                    }
                }
                catch (Exception e)
                {
                    // A throwing item is logged and discarded so that one faulty item does not
                    // block the queue.
                    Logger.Default.Error("An error occurred while executing an visualization item.\r\n{0}", e);
                    VisualizationItemFinished();
                }
            }
        }

        private void VisualizationItemFinished()
        {
            CurrentVisualizationItem = null;
            // Dequeue removes the head, which must be the current item. It is called only after
            // the current item has been taken from Peek.
            mVisualizationItems.Dequeue();
        }
    }
}
