/*
 * Debug visualization switches; movement display is on by default.
 */
namespace RENSAREN.Client.Visualization
{
    public class DebugVisualizationFlags
    {
        public bool ShowMovement { get; set; } = true;
    }
}
