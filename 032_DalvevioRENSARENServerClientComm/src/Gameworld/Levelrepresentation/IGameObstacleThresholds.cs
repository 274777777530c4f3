/*
 * Adds vincible heights to the jump and climb minimum and maximum thresholds inherited from
 * IObstacleThresholds.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
    public interface IGameObstacleThresholds: IObstacleThresholds
    {
        IVincibleHeights VincibleHeights { get; }
    }
}
