/*
 * One throw-style configuration identified by ThrowStyleID: a starting height plus two-component
 * values for force, angle and impact-angle limits. Being a struct, it is copied on assignment.
 */
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory
{
    public struct TrajectoryConfigEntry
    {
        public int ThrowStyleID { get; set; }
        public float StartHeight { get; set; }
        public Vector2D ForceLimits { get; set; }
        public Vector2D AngleLimits { get; set; }
        public Vector2D AngleOfImpact { get; set; }
    }
}
