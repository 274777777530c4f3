/*
 * Condition met when no entity with a player-agent component is still active. The team ID in the
 * parameters is ignored.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public class AllPlayerControlledCharactersEliminatedCondition : ICondition<VictoryConditionParameters>
  {
    private static AllPlayerControlledCharactersEliminatedCondition sInstance;

    public static AllPlayerControlledCharactersEliminatedCondition Instance
    {
      // Created on first access and reused afterwards; the condition holds no state.
      get { return sInstance ?? (sInstance = new AllPlayerControlledCharactersEliminatedCondition()); }
    }

    public bool IsFulfilledBy(VictoryConditionParameters parameters)
    {
      // Active means not dead or unconscious, not in shock, and not despawned.
      return !parameters.EntitySystem.Query(e =>
        e.HasComponent<GameLogic.Components.IsPlayerAgentComponent>() && !e.IsAgentDeadOrUnconscious()
        && !e.IsAgentInShock() && !e.IsAgentDespawned()).Any();
    }
  }
}
