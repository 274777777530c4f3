/*
 * Works out the cover a target has against an attacker position, using either the target's own
 * position or an explicit target position. It also reads the cover on one side of a cell for an
 * entity, lists the cover directions between two positions, and returns the best cover at an
 * entity's position.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public interface ICoverSystem
    {
        ICover DetermineCover(IntVector2D attackerPosition, Entity target);

        ICover DetermineCover(IntVector2D attackerPosition, IntVector2D targetPosition, Entity target);

        ICover GetCoverAtPosition(Entity entity, IRuntimeGridCell cell, DirectionType direction);

        List<DirectionType> DetermineCoverDirections(IntVector2D source, IntVector2D target);

        ICover GetBestCoverOfEntityPosition(Entity entity);
    }
}
