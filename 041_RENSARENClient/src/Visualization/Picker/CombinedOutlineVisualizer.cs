/*
 * Forwards Dispose, Visualize and Clear to each visualizer in array order, so several outline
 * renderers behave as one.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons;
using RENSAREN.Core.Compatibility;

namespace RENSAREN.Client.Visualization.Picker
{
    public class CombinedOutlineVisualizer : IOutlineVisualizer
    {
        private readonly IOutlineVisualizer[] mVisualizers;

        /// <summary>
        /// With no arguments the array is empty and every call does nothing.
        /// </summary>
        public CombinedOutlineVisualizer(params IOutlineVisualizer[] visualizers)
        {
            mVisualizers = visualizers;
        }

        public void Dispose()
        {
            mVisualizers.Apply(v => v.Dispose());
        }

        public void Visualize(ICellPositionSet outlinedArea, Color color = null)
        {
            mVisualizers.Apply(v => v.Visualize(outlinedArea, color));
        }

        public void Clear()
        {
            mVisualizers.Apply(v => v.Clear());
        }
    }
}
