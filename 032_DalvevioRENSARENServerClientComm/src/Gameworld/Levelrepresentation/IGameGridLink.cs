/*
 * Describes a connection from a grid cell to another cell in a given direction. It carries several
 * heights, including a concealment height, along with cover, walkability, concealment and
 * corner-cutting types. It also records how a height difference is overcome and a height-keyed
 * table of line-of-sight blocking.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
    public interface IGameGridLink
    {
        IGameGridCell Cell { get; }
        float Height { get; }
        float ClosestHeightToFromCellHeight { get; }
        float ConcealmentHeight { get; }
        CellCoverType CoverType { get; }
        CellWalkableType WalkableType { get; }
        CellConcealmentType ConcealmentType { get; }
        CellCutCornerType CutCornerType { get; }
        DirectionType Direction { get; }
        HeightConquerType HeightConquer { get; }
        IHeightData<CellLoSBlockingType> LineOfSightHeightData { get; }
    }
}
