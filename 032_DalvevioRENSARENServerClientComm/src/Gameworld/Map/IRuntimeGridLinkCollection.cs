/*
 * A cell's links, reachable as a list, by int index (up to Length), by direction through the
 * indexer or GetByDirection, and by the id of a cell.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public interface IRuntimeGridLinkCollection
    {
        int Length { get; }

        List<IRuntimeGridLink> All { get; }

        IRuntimeGridLink this[DirectionType direction] { get; }

        IRuntimeGridLink this[int index] { get; }

        IRuntimeGridLink GetByDirection(DirectionType direction);

        IRuntimeGridLink GetByCellId(int cellId);
    }
}
