/*
 * Groups the line-of-sight and noise debug views as settable properties.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.DebugVisualization
{
    public interface IDebugVisualization
    {
        ILineOfSightVisualization LineOfSight { get; set; }
        INoiseDebugVisualization Noise { get; set; }
    }
}
