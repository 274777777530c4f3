/*
 * Receives an entity, the set of grid cells it sees, and whether it is an own entity.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization
{
    public interface IFieldOfViewVisualization
    {
        void Update(Entity entity, HashSet<IntVector2D> visibleCells, bool isOwnEntity);
    }
}
