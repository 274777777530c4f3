/*
 * Reports what stopped a trajectory; the zero value NotBlocked means a default value reports no
 * block.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory
{
    public enum TrajectoryBlockType
    {
        NotBlocked = 0,
        Link = 1,
        Cell = 2,
        Roof = 3,
        Other = 4,
    }
}
