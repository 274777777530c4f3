/*
 * Cell area with bounds, an emptiness flag, the set of reachable cells, and radius and cone angle
 * values.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons
{
  public interface ICellPositionSet : ICellArea
  {
    BoundingBox BoundingBox { get; }
    bool IsEmpty { get; }
    HashSet<IntVector2D> ReachableCells { get; }
    float Radius { get; }
    float ConeAngle { get; }
  }
}
