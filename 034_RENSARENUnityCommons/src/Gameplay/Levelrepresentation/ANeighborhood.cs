/*
 * Returns neighbouring positions with their directions for a grid position, leaving the
 * neighbourhood's shape to subclasses. Every public method starts from GenerateNeighborPositions,
 * and each overload decides whether candidates are checked against a grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
  public abstract class ANeighborhood
  {
    /// <summary>
    /// The float position is converted to an IntVector2D first, and candidates off the view model's
    /// grid are dropped. An edge cell therefore yields fewer relations than the shape defines.
    /// </summary>
    public NeighbourRelation[] GetNeighbours(GridViewModel gridViewModel, Vector2 position) {
      return GenerateNeighborPositions(position.ToIntVector2D())
        .Where(np => gridViewModel.IsPositionOnGrid(np.Position.ToIntVector2D()))
        .ToArray();
    }

    /// <summary>
    /// No grid check here: every generated candidate is returned.
    /// </summary>
    public NeighbourRelation[] GetNeighbours(IntVector2D position) {
      return GenerateNeighborPositions(position).ToArray();
    }

    public IEnumerable<EditableCellNeighbor> GetNeighbors(IEditableGrid grid, IEditableGridCell cell) {
      return GenerateNeighborPositions(cell.Position)
        .Select(np => new { Position = np.Position.ToIntVector2D(), np.Direction })
        .Where(np => grid.IsPositionOnGrid(np.Position.X, np.Position.Y))
        .Select(np => new EditableCellNeighbor(grid.GetCell(np.Position), ToEditorDirection(np.Direction)));
    }

    /// <summary>
    /// The editor's directions carry the same names as the level's.
    /// </summary>
    private static global::RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation.DirectionType ToEditorDirection(
      global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.DirectionType direction) {
      // Maps members by name rather than by numeric value. Enum.Parse throws ArgumentException
      // when the editor enum lacks that name.
      return (global::RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation.DirectionType)Enum.Parse(
        typeof(global::RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation.DirectionType), direction.ToString());
    }

    /// <summary>
    /// Implementations yield raw candidates, and only the callers above filter them.
    /// </summary>
    protected abstract IEnumerable<NeighbourRelation> GenerateNeighborPositions(IntVector2D position);
  }
}
