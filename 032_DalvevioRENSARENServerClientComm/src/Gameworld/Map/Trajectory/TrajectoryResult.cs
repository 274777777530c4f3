/*
 * Outcome of one throw calculation: launch speed and angle in degrees, success and block type,
 * start, end and end-cell positions, impact angle, length and side-step direction.
 */
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory
{
    public class TrajectoryResult
    {
        public float Speed { get; set; }
        public float Angle { get; set; }
        public bool WasSuccessfull { get; set; }
        public TrajectoryBlockType BlockType { get; set; }
        public int ThrowStyleID { get; set; }

        public Vector3D StartPosition { get; set; }
        public Vector3D EndPosition { get; set; }
        public Vector3D EndCellPosition { get; set; }
        public float AngleOfImpact { get; set; }

        // Used when the thrown entity bounced somewhere
        public TrajectoryResult BounceTrajectory { get; set; } = null;

        /// <summary>
        /// Written by TrajectoryUtility.ApproximateTrajectoryLength, which stores the sampled arc
        /// length here.
        /// </summary>
        public float TrajectoryLength { get; set; }

        public IntVector2D SideStepDirection { get; set; }
    }
}
