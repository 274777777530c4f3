/*
 * Defers creating an item until execution. Each Execute calls the factory again and runs the new
 * item with the same callback, so anything the factory reads is taken at run time rather than at
 * construction.
 */
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using System;

namespace RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing
{
    public class LazyVisualizationItem : IVisualizationItem
    {
        private readonly Func<IVisualizationItem> mCreateFunc;

        public LazyVisualizationItem(Func<IVisualizationItem> createFunc)
        {
            mCreateFunc = createFunc;
        }

        public void Execute(Action callback)
        {
            var item = mCreateFunc();
            item.Execute(callback);
        }

        public override string ToString()
        {
            return $"{nameof(LazyVisualizationItem)}({mCreateFunc.Target}.{mCreateFunc.Method})";
        }
    }
}
