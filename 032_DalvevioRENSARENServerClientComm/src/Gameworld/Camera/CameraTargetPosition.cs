/*
 * Describes a camera goal as one desired point plus any number of complimentary points. When only
 * the complimentary points are given, the desired point is their arithmetic mean.
 */
using System.Linq;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera
{
    public struct CameraTargetPosition
    {
        public readonly Vector2D DesiredPosition;
        public readonly Vector2D[] ComplimentaryPositions;

        public CameraTargetPosition(Vector2D desiredPosition, params Vector2D[] complimentaryPositions)
        {
            DesiredPosition = desiredPosition;
            ComplimentaryPositions = complimentaryPositions;
        }

        public CameraTargetPosition(params Vector2D[] complimentaryPositions)
        {
            DesiredPosition = CalcMeanPosition(complimentaryPositions);
            ComplimentaryPositions = complimentaryPositions;
        }

        /// <summary>
        /// Sums the positions starting from Vector2D.Zero, then divides by the count. For example,
        /// (0,0) and (2,4) give (1,2).
        /// </summary>
        public static Vector2D CalcMeanPosition(Vector2D[] positions)
        {
            return positions.Aggregate(Vector2D.Zero, (current, position) => current + position) / positions.Length;
        }
    }
}
