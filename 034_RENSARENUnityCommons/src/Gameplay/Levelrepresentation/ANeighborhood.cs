using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
  public abstract class ANeighborhood
  {
    /// <summary>
    /// The float position is converted to an int cell. Candidates off the grid are dropped.
    /// </summary>
    public NeighbourRelation[] GetNeighbours(GridViewModel gridViewModel, Vector2 position) {
      return GenerateNeighborPositions(position.ToIntVector2D())
        .Where(np => gridViewModel.IsPositionOnGrid(np.Position.ToIntVector2D()))
        .ToArray();
    }

    /// <summary>
    /// Applies no grid check, so results may lie outside any grid.
    /// </summary>
    public NeighbourRelation[] GetNeighbours(IntVector2D position) {
      return GenerateNeighborPositions(position).ToArray();
    }

    protected abstract IEnumerable<NeighbourRelation> GenerateNeighborPositions(IntVector2D position);
  }
}
