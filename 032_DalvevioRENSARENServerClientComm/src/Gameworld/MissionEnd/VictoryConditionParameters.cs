/*
 * Read-only bundle of the context a victory condition is judged in. Setters are internal, so
 * values are filled in through the builder in this assembly.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public sealed class VictoryConditionParameters
  {
    public int TeamId { get; internal set; }
    public EntitySystem EntitySystem { get; internal set; }
    public IGameworldInstance GameworldInstance { get; internal set; }
    public IEnumerable<int> ActivePlayers { get; internal set; }

    internal VictoryConditionParameters()
    {
      // Starts as an empty sequence, so conditions see no active players rather than null unless a
      // builder overrides it.
      ActivePlayers = new int[] {};
    }
  }
}
