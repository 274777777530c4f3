/*
 * Directed connection from FromCell to Cell. It carries the underlying IGameGridLink, walkability,
 * concealment, cover and cut-corner types, direction, heights and line-of-sight height data.
 * Occupations are added and removed per entity, and the link height can be asked for without a
 * given entity's occupation.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public interface IRuntimeGridLink
    {
        IRuntimeGridCell Cell { get; }

        IRuntimeGridCell FromCell { get; }

        IGameGridLink GameGridLink { get; }

        CellWalkableType WalkableType { get; }

        CellConcealmentType ConcealmentType { get; }

        CellCoverType CoverType { get; }

        CellCutCornerType CutCornerType { get; }

        DirectionType Direction { get; }

        float Height { get; }

        /// <summary>
        /// A separate height value from Height, tied by name to the origin cell's height.
        /// </summary>
        float ClosestHeightToFromCellHeight { get; }

        float ConcealmentHeight { get; }

        HeightConquerType HeightConquerType { get; }

        IHeightData<CellLoSBlockingType> LineOfSightHeightData { get; }

        void AddOccupation(Entity entity, OccupationLink occupationLink);

        void RemoveOccupations(Entity entity);

        float GetHeightWithoutEntityOccupation(Entity entity);
    }
}
