/*
 * Wraps a delegate that receives the completion callback, so the wrapped code decides when the
 * item finishes. Execute passes the callback straight through, and the item completes only when
 * the action invokes it.
 */
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using System;

namespace RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing
{
    public class ActionWithCallbackVisualizationItem : IVisualizationItem
    {
        private readonly Action<Action> mAction;

        public ActionWithCallbackVisualizationItem(Action<Action> action)
        {
            mAction = action;
        }

        public void Execute(Action callback)
        {
            mAction(callback);
        }

        public override string ToString()
        {
            // Target and Method name the delegate's receiver and method, which makes a queued item
            // identifiable in logs.
            return $"{nameof(ActionWithCallbackVisualizationItem)}({mAction.Target}.{mAction.Method})";
        }
    }
}
