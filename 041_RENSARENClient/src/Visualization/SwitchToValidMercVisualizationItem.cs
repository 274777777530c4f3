/*
 * If the local player does not control the active selection, moves the selection to the next
 * controllable agent, then finishes.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace RENSAREN.Client.Visualization
{
    public class SwitchToValidMercVisualizationItem : AVisualizationItem
    {
        private Action mCallback;
        private readonly ISelection mSelection;

        public SwitchToValidMercVisualizationItem(ISelection selection)
        {
            mSelection = selection;
        }

        public override void Execute()
        {
            mCallback = GetFinishCallback();
            if (!mSelection.IsControlledByMyPlayer(mSelection.ActiveEntity.Entity))
            {
                mSelection.SelectNextControllableAgent(true);
            }
            // The callback is fetched before the selection change and run right after it, so the
            // item finishes within Execute.
            mCallback();
        }
    }
}
