/*
 * Result of a finished mission: winner, loser, and whether the match was completed or skipped. It
 * maps each player to a win, loss or dropout outcome.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd {
  public class MissionOutcome : IMissionOutcome {
    #region IMissionOutcome implementation

    public Agent WinningCoreEntity { get; set; }

    public Agent LosingCoreEntity { get; set; }

    public bool WasMatchCompleted { get; set; }

    public bool WasMatchSkipped { get; set; }

    /// <summary>
    /// Needs WinningCoreEntity set. Any player ID other than the winner's counts as not winning.
    /// </summary>
    public bool IsWinning(ulong playerID) {
      return playerID == WinningCoreEntity.PlayerID;
    }

    /// <summary>
    /// Winner: Win if completed, else DropoutEnemy. Anyone else: Loss if completed, else
    /// DropoutYou.
    /// </summary>
    public MatchOutcomeType GetMatchOutcomeType(ulong playerId) {
      bool isWinning = IsWinning(playerId);
      if (isWinning) {
        return WasMatchCompleted ? MatchOutcomeType.Win : MatchOutcomeType.DropoutEnemy;
      }
      return WasMatchCompleted ? MatchOutcomeType.Loss : MatchOutcomeType.DropoutYou;
    }

    #endregion
  }
}
