/*
 * No-op outline visualizer: every member does nothing, for callers needing an IOutlineVisualizer
 * that draws no outline.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using RENSAREN.Core.Compatibility;

namespace RENSAREN.Client.Visualization.Picker {
    public class NullOutlineVisualizer : IOutlineVisualizer {
        public void Dispose() {
        }

        public void Visualize(ICellPositionSet outlinedArea, Color color = null) {
        }

        public void Clear() {
        }
    }
}
