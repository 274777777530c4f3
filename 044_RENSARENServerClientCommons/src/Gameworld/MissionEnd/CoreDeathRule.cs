/*
 * Ends the mission once a core's health falls below 1, and names that core as the loser. If both
 * cores are dead at once, the one not owned by the player whose turn it is loses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;


namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  class CoreDeathRule : AMissionEndRule
  {
    private readonly IEntitySystem mEntitySystem;

    public CoreDeathRule(IEntitySystem entitySystem)
      : base(entitySystem) {
      this.mEntitySystem = entitySystem;
    }

    protected override Agent GetLosingCoreEntity(IEnumerable<Agent> allCoreEntities, ICommandContext context) {
      Agent[] agentArray = allCoreEntities.Where<Agent>(coreEntity => {
        var bridgeComponent = this.mEntitySystem.GetComponent<EntitySystemToGamelogicBridgeComponent>(coreEntity);
        return bridgeComponent.CurrentHealth < 1;
      }).ToArray<Agent>();

      if (agentArray.Length == 0)
        return null;
      if (agentArray.Length == 1)
        return agentArray[0];
      // Single throws if both dead cores, or neither, belong to the current turn's player.
      return agentArray.Single<Agent>(deadCoreEntity => deadCoreEntity.PlayerID != context.CurrentTurnSlot.PlayerInfo.ID);
    }
  }
}
