/*
 * Holds an agent's remembered positions as plain saved state, with no logic of its own; both
 * single positions start at IntVector2D.InvalidVector, meaning nothing recorded yet.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using global::RENSAREN.Core.Compatibility.Components;
using global::RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
  [SavegameRuntimeAddedComponent]
  public class AIAgentPerceptionMemoryDataComponent :  IComponent
  {
    /// <summary>
    /// Each field is saved by the savegame system but skipped by FullSerializer through fsIgnore.
    /// </summary>
    [IncludeInSavegame, fsIgnore] public IntVector2D LastHeardNoisePosition { get; set; } = IntVector2D.InvalidVector;

    /// <summary>
    /// Keyed by Entity, so each entity keeps at most one remembered position.
    /// </summary>
    [IncludeInSavegame, fsIgnore] public Dictionary<Entity, IntVector2D> DisappearingDeathPositions { get; set; } = new Dictionary<Entity, IntVector2D>();

    [IncludeInSavegame, fsIgnore] public IntVector2D LastFarDisappearedEnemyPosition { get; set; } = IntVector2D.InvalidVector;

    [UsedImplicitly]
    public AIAgentPerceptionMemoryDataComponent()
    {
    }
  }
}
