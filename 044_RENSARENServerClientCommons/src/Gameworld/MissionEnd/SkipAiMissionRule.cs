/*
 * Mission-end rule that makes the player who skipped an AI mission the loser, and marks its
 * outcome as a skip.
 */
using System.Collections.Generic;
using System.Linq;

using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd {
  internal class SkipAiMissionRule : AMissionEndRule {
    private readonly bool mIsAiMission;

    private ulong? mLeavingPlayerID;

    public SkipAiMissionRule(IEntitySystem entitySystem, bool isAiMission)
      : base(entitySystem) {
      mIsAiMission = isAiMission;
    }

    public void OnAiMissionSkipped(ulong playerID) {
      this.mLeavingPlayerID = playerID;
    }

    protected override Agent GetLosingCoreEntity(IEnumerable<Agent> allCoreEntities, ICommandContext context) {
      // Both a recorded skip and an AI mission are required. In a non-AI mission, a skip
      // notification never produces an outcome.
      return this.mLeavingPlayerID.HasValue && this.mIsAiMission
               ? allCoreEntities.SingleOrDefault(coreEntity => coreEntity.PlayerID == this.mLeavingPlayerID.Value)
               : null;
    }

    /// <summary>
    /// Overrides the base property to true. Apart from this and the AI check, the rule matches
    /// PlayerLeftMissionRule.
    /// </summary>
    protected override bool DoesSkipMission {
      get {
        return true;
      }
    }
  }
}
