/*
 * Read-only game-logic settings of a cell: cover, walkability, line-of-sight blocking, corner
 * cutting, concealment and height-conquer type.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation {
    public interface IGameLogicParameters {
        CellCoverType Cover { get; }

        CellWalkableType Walkability { get; }

        CellLoSBlockingType LineOfSight { get; }

        CellCutCornerType CutCorner { get; }

        CellConcealmentType Concealment { get; }

        HeightConquerType HeightConquer { get; }
    }
}
