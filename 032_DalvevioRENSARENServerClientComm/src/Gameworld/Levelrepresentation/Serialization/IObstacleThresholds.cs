/*
 * Instantiable set of minimum and maximum heights for jumping over obstacles, climbing up and
 * climbing down.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    public interface IObstacleThresholds : IInstantiable
    {
        float JumpObstacleMin { get; }
        float JumpObstacleMax { get; }

        float ClimbUpMin { get; }
        float ClimbUpMax { get; }

        float ClimbDownMin { get; }
        float ClimbDownMax { get; }
    }
}
