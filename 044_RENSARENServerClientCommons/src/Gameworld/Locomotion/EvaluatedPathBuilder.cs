using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion {
  /// <summary>
  ///   Provides methods for assembling <see cref="EvaluatedPath" />s.
  /// </summary>
  public class EvaluatedPathBuilder {
    /// <summary>
    /// Positions keep insertion order, so the path follows the order of Add calls.
    /// </summary>
    private readonly IList<EvaluatedPathPosition> mPositions = new List<EvaluatedPathPosition>();
    private bool mWasAmbushed = false;

    /// <summary>
    ///   Adds the given <paramref name="position" /> to this path.
    /// </summary>
    public void Add(Vector2D position) {
      mPositions.Add(new EvaluatedPathPosition(position));
    }

    /// <summary>
    ///   Sets a flag whether this path has already been anbushed already.
    /// </summary>
    public void SetWasAmbushed() {
      // The flag can only be set, never cleared, for the lifetime of this builder.
      mWasAmbushed = true;
    }

    /// <summary>
    ///   Builds a new <see cref="EvaluatedPath" /> instance.
    /// </summary>
    public EvaluatedPath BuildPath() {
      // The live list is handed over, so Add calls after BuildPath may show up in the path already
      // built.
      return new EvaluatedPath(mPositions, mWasAmbushed);
    }
  }
}
