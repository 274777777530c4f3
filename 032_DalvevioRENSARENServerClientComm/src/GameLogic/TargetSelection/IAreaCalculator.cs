/*
 * Computes the grid positions covered by four shapes: a circle around a cell, a sphere around a
 * world point in a grid, a flat cone, and a cone filtered by height. Both cones are built from a
 * direction, a range and an angle.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
    public interface IAreaCalculator
    {
        /// <summary>
        /// Only the circle returns an ICollection, so callers get its Count without enumerating the
        /// positions.
        /// </summary>
        ICollection<IntVector2D> CalculateCircularArea(IntVector2D position, int range);

        IEnumerable<IntVector2D> CalculateSphereArea(Vector3D position, float range, IRuntimeGrid grid);

        IEnumerable<IntVector2D> CalculateConeArea(IntVector2D position, IntVector2D targetDirection, int range, float angle);

        IEnumerable<IntVector2D> CalculateHeightFilteredConeArea(Vector3D position, Vector3D targetDirection, int range, float angle, IRuntimeGrid grid);
    }
}
