/*
 * Groups the line-of-sight and noise debug views as settable properties behind one
 * debug-visualization interface.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.DebugVisualization;

namespace RENSAREN.Client.Visualization.Debugging
{
    public class DebugVisualizations : IDebugVisualization
    {
        public ILineOfSightVisualization LineOfSight { get; set; }
        public INoiseDebugVisualization Noise { get; set; }
    }
}
