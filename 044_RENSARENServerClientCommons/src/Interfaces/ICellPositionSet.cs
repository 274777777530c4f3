/*
 * An enumerable set of grid positions that is also an ICellArea and reports its bounding box and
 * emptiness.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Interfaces
{
    public interface ICellPositionSet : IEnumerable<IntVector2D>, ICellArea
    {
        BoundingBox BoundingBox { get; }
        bool IsEmpty { get; }
    }
}
