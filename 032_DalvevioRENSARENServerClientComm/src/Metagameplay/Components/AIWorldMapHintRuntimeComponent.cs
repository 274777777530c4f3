/*
 * Holds a list of battle hints, each pairing a node ID string with a map string. The list starts
 * empty and carries the savegame inclusion attribute, and the component has only a parameterless
 * constructor.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
  [SavegameRuntimeAddedComponent]
  public class AIWorldMapHintRuntimeComponent : IComponent
  {
    public class BattleHint
    {
      public string NodeId;
      public string Map;
    }

    [IncludeInSavegame]
    public List<BattleHint> BattleHints { get; set; } = new List<BattleHint>();

    [UsedImplicitly]
    public AIWorldMapHintRuntimeComponent()
    {
    }
  }
}
