/*
 * Holds a single debug switch, a flag for debugging bullet simulation.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    public class DebugContext
    {
        public bool DebugBulletSimulation { get; set; }
    }
}
