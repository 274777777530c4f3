/*
 * Implements IAreaCalculator so that every area query ignores its arguments and returns a new
 * empty list of grid positions, meaning callers always get no tiles for circles, spheres, cones
 * and height-filtered cones.
 */
using System.Collections.Generic;

using RENSAREN.Core.Compatibility.Math;

using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;


namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NullImplementations
{
    public class NullAreaCalculator : IAreaCalculator
    {
        public ICollection<IntVector2D> CalculateCircularArea(IntVector2D position, int range)
        {
            // A new list is built on each call, so a caller that adds to the returned ICollection
            // changes only its own copy and later calls still return empty results.
            return new List<IntVector2D>();
        }

        public IEnumerable<IntVector2D> CalculateSphereArea(Vector3D position, float range, IRuntimeGrid grid)
        {
            return new List<IntVector2D>();
        }

        public IEnumerable<IntVector2D> CalculateConeArea(IntVector2D position, IntVector2D targetDirection, int range, float angle)
        {
            return new List<IntVector2D>();
        }

        public IEnumerable<IntVector2D> CalculateHeightFilteredConeArea(Vector3D position, Vector3D targetDirection, int range, float angle, IRuntimeGrid grid)
        {
            return new List<IntVector2D>();
        }
    }
}
