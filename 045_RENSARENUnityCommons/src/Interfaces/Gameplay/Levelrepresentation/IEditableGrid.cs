/*
 * Describes an editable rectangular grid of cells. Cells can be enumerated, looked up by
 * coordinates or by key, and mapped to and from world coordinates. The grid also holds lists of
 * tile effects and of agent and core spawn points, and it sets reachability between a cell and a
 * neighbor.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation
{
    public interface IEditableGrid : IEnumerable<IEditableGridCell>
    {
        int Width { get; }
        int Height { get; }
        IntVector2D Dimension { get; }
        float CellLength { get; }
        float CellDiameter { get; }

        Vector2D Size { get; }

        List<TileEffectDefinition> TileEffects { get; set; }
        List<SpawnPointDefinition> AgentSpawnPoints { get; set; }
        List<SpawnPointDefinition> CoreSpawnPoints { get; set; }

        IEditableGridCell this[int x, int y] { get; }

        IEditableGridCell GetCell(IntVector2D position);
        IEditableGridCell GetCell(int x, int y);
        /// <summary>
        /// Looks a cell up by a single integer key instead of a coordinate pair.
        /// </summary>
        IEditableGridCell GetCell(int key);

        void SetCellsNotReachable(
            IEditableGridCell cell,
            EditableCellNeighbor cellNeighbor);

        void SetCellsReachable(
            IEditableGridCell cell,
            EditableCellNeighbor cellNeighbor);

        bool IsPositionOnGrid(int x, int y);

        UnityEngine.Vector3 MapCellToWorldCoordinates3D(int x, int y);
        Vector2D MapCellToWorldCoordinates(int x, int y);

        /// <summary>
        /// Goes the opposite direction from MapCellToWorldCoordinates, turning world coordinates
        /// into integer cell coordinates.
        /// </summary>
        IntVector2D MapToCellCoordinates(Vector2D coordinates);
    }
}
