/*
 * Mission-end rule that makes the player who left the loser.
 */
using System.Linq;

using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd {
  internal class PlayerLeftMissionRule : AMissionEndRule {
    private ulong? mLeavingPlayerID;

    public PlayerLeftMissionRule(IEntitySystem entitySystem)
      : base(entitySystem) {
    }

    public void OnPlayerLeftGame(ulong playerID) {
      mLeavingPlayerID = playerID;
    }

    protected override Agent GetLosingCoreEntity(System.Collections.Generic.IEnumerable<Agent> allCoreEntitites, ICommandContext context) {
      // Returns null until a leave is recorded. SingleOrDefault returns null when no core entity
      // matches and throws when more than one does.
      return mLeavingPlayerID.HasValue ? allCoreEntitites.SingleOrDefault(coreEntity => coreEntity.PlayerID == mLeavingPlayerID.Value) : null;
    }
  }
}
