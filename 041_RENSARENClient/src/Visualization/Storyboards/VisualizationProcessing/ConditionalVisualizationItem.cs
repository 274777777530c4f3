/*
 * Runs its inner item only when the check returns true at execution time. Otherwise it invokes the
 * callback at once, so whatever follows proceeds either way. The check runs again on every
 * Execute.
 */
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using System;

namespace RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing
{
    internal class ConditionalVisualizationItem : IVisualizationItem
    {
        private readonly IVisualizationItem mInnerItem;
        private readonly Func<bool> mCheck;

        public ConditionalVisualizationItem(Func<bool> check, IVisualizationItem innerItem)
        {
            mInnerItem = innerItem;
            mCheck = check;
        }

        public void Execute(Action callback)
        {
            if (mCheck()) mInnerItem.Execute(callback);
            else callback();
        }

        public override string ToString()
        {
            return $"{nameof(ConditionalVisualizationItem)}(check: {mCheck.Target}.{mCheck.Method} inner: {mInnerItem})";
        }
    }
}
