/*
 * Decides whether a mission has ended and, if it has, builds the outcome from the agents that
 * carry a CoreComponent. Evaluate collects every core agent and asks the subclass which one lost.
 * The one remaining core becomes the winner, and WasMatchCompleted is set from the current health
 * of both cores' bridge components. A null loser means the mission is still running, so Evaluate
 * returns null. Subclasses may override DoesSkipMission to mark the outcome as skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  abstract class AMissionEndRule
  {
    private readonly IEntitySystem mEntitySystem;

    protected abstract Agent GetLosingCoreEntity(IEnumerable<Agent> allCoreEntities, ICommandContext context);

    protected AMissionEndRule(IEntitySystem entitySystem) {
      this.mEntitySystem = entitySystem;
    }

    public IMissionOutcome Evaluate(ICommandContext context) {
      return this.CreateMissionOutcome(context);
    }

    private IMissionOutcome CreateMissionOutcome(ICommandContext context) {
      Agent[] coreEntities = this.GetAllCoreEntities().ToArray<Agent>();
      var losingCore = this.GetLosingCoreEntity(coreEntities, context);
      if (losingCore == null)
        return null;
      // This needs exactly one core other than the loser, because Single throws when none or
      // several remain.
      Agent winningCoreEntity = coreEntities.Single<Agent>(core => core != losingCore);
      return new MissionOutcome() {
        WinningCoreEntity = winningCoreEntity, LosingCoreEntity = losingCore,
        WasMatchCompleted = this.WasMatchCompleted(losingCore, winningCoreEntity), WasMatchSkipped = this.DoesSkipMission
      };
    }

    private bool WasMatchCompleted(Agent losingCore, Agent winningCore) {
      var winningCoreBridge = 
        this.mEntitySystem.GetComponent<EntitySystemToGamelogicBridgeComponent>(winningCore);
      var losingCoreBridge =
        this.mEntitySystem.GetComponent<EntitySystemToGamelogicBridgeComponent>(losingCore);
      // True when the winner's health is at or below 0, or the loser's is not above 0. With winner
      // 3 and loser 0 it is true; with winner 3 and loser 2 it is false.
      return winningCoreBridge.CurrentHealth <= 0 || !(losingCoreBridge.CurrentHealth > 0);
    }
    
    protected IEnumerable<Agent> GetAllCoreEntities() {
      return this.mEntitySystem.GetAgentsWithComponent<CoreComponent>();
    }

    protected virtual bool DoesSkipMission {
      get {
        return false;
      }
    }
  }
}
