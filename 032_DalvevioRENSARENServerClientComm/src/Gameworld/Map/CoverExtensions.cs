/*
 * Maps a grid cell cover type to the shared gamelogic cover instance, so all cells of one cover
 * type use the same instance.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public static class CoverExtensions
    {
        public static ICover ToGamelogic(this CellCoverType cellCoverType)
        {
            switch (cellCoverType)
            {
                case CellCoverType.NoCover:
                    return NoCover.Instance;
                case CellCoverType.Cover:
                    return FullCover.Instance;
                default:
                    // Any cover type other than NoCover or Cover throws instead of returning a
                    // default.
                    throw new ArgumentOutOfRangeException("cellCoverType");
            }
        }
    }
}
