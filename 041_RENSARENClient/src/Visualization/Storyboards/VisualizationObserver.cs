/*
 * Counts movements in progress and holds wait items until none remain.
 * SubscribeWaitforCallbackItem returns an already finished item when the count is zero. Otherwise
 * the item is queued and finished when UnregisterMovement brings the count to zero or below, or
 * when ClearAllActiveMovements resets it.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class VisualizationObserver : IVisualizationObserver
    {
        private readonly List<WaitForCallbackVisualizationItem> mWaitItems = new List<WaitForCallbackVisualizationItem>();
        private int mActiveMovements;

        public void RegisterMovement()
        {
            mActiveMovements++;
        }

        public void UnregisterMovement()
        {
            mActiveMovements--;
            // Queued items are released only once the count drops to zero or below; with two
            // registered movements, the first unregister leaves them waiting.
            if (MovementInProgress)
                return;

            ConsumeAllWaitingItems();
        }

        public bool MovementInProgress
        {
            get { return mActiveMovements > 0; }
        }

        public WaitForCallbackVisualizationItem SubscribeWaitforCallbackItem()
        {
            var waitItem = new WaitForCallbackVisualizationItem("Wait for active movements");
            if (mActiveMovements == 0)
            {
                waitItem.Finish();
                return waitItem;
            }

            mWaitItems.Add(waitItem);
            return waitItem;
        }

        public void ClearAllActiveMovements()
        {
            // Resets the count regardless of outstanding registrations, then finishes and drops
            // every queued item.
            mActiveMovements = 0;
            foreach (var waitingMovement in mWaitItems)
                waitingMovement.Finish();
            mWaitItems.Clear();
        }

        private void ConsumeAllWaitingItems()
        {
            foreach (var waitingMovement in mWaitItems)
                waitingMovement.Finish();
            mWaitItems.Clear();
        }
    }
}
