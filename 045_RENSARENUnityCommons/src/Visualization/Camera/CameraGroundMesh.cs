/*
 * Moves a camera position across a ground mesh on the XZ plane, asking the ground utility whether
 * a 2D point lies on the grid. GetPosition returns the target directly when it is on the grid.
 * Otherwise it bisects between the start and the target to find the farthest on-grid point and
 * returns that with the on-grid flag cleared. GetNeighborBorderPoint looks sideways from a border
 * point for a neighbouring on-grid point.
 */
namespace RENSAREN.UnityCommons.Visualization.Camera {
    using RENSAREN.Core.Compability.Interfaces.Math;
    using RENSAREN.UnityCommons.Interfaces.Visualization.Utilities;

    using UnityEngine;

    public class CameraGroundMesh : Interfaces.Visualization.Camera.ICameraPlane {
        private readonly IGroundMeshUtility mUtility;
        private readonly float mMaxDelta;

        public CameraGroundMesh(IGroundMeshUtility utility, float maxDelta) {
            this.mUtility = utility;
            this.mMaxDelta = maxDelta;
        }

        public IntersectionResult GetPosition(Vector3 from, Vector2D delta) {
            var currPos = new Vector2D(from.x, from.z);
            var directPos = currPos + delta;
            var underGroundPos = directPos;

            var intersection = this.mUtility.GetIntersectionAt(underGroundPos);
            if (intersection.WasOnGrid) return intersection; // no additional work needed!

            // If no midpoint lands on the grid, the start position is what gets returned.
            intersection = new IntersectionResult(from, false);
            // The bound is compared to the squared distance, so a maxDelta of 0.01 stops the
            // search once start and target lie within 0.1 units; each on-grid midpoint moves the
            // start forward and each off-grid one pulls the target back.
            while ((currPos - underGroundPos).SquaredAbs() > this.mMaxDelta) {
                var midpoint = (currPos + underGroundPos) * 0.5f;
                var midpointIntersection = this.mUtility.GetIntersectionAt(midpoint);

                if (midpointIntersection.WasOnGrid) {
                    currPos = midpoint;
                    intersection = midpointIntersection;
                } else {
                    underGroundPos = midpoint;
                }
            }
            
            // The point is kept but the result is flagged as not on the grid, even when a midpoint
            // was.
            return new IntersectionResult(intersection.Point, false);
        }

        public Vector3 GetNeighborBorderPoint(Vector3 borderPosition, Vector2D direction) {
            var test = new Vector2D(borderPosition.x, borderPosition.z);
            // (Y, -X) turns the direction a quarter turn and keeps its length, so both sides are
            // probed at that distance, this side first; if neither is on the grid the border
            // position comes back unchanged.
            var perpendicular = new Vector2D(direction.Y, (-direction.X));

            var intersection = this.mUtility.GetIntersectionAt(test + perpendicular);
            if (intersection.WasOnGrid) return intersection.Point;

            intersection = this.mUtility.GetIntersectionAt(test - perpendicular);
            if (intersection.WasOnGrid) return intersection.Point;

            return borderPosition;
        }
    }
}
