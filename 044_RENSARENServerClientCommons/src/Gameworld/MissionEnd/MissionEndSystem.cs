/*
 * Decides when a mission ends by checking an ordered list of rules, and hands the first outcome
 * found to the gameworld controller exactly once. Player-leave, skip and forced-end-turn
 * notifications are passed on to the rule that owns them, and that rule's state is read on the
 * next Evaluate. Evaluate must therefore run after those notifications to take them into account.
 * Once an outcome is processed, later evaluations do nothing.
 */
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd {
  public class MissionEndSystem : IMissionEndSystem, IPlayerLeaveMissionEndController, IForcedEndTurnMissionEndController, IMissionEndEvaluator, ISkipTutorialMissionController {
    private readonly IGameworldController mGameworldController;

    private readonly bool mIsAiMission;

    private readonly PlayerLeftMissionRule mPlayerLeftMissionRule;

    private readonly SkipAiMissionRule mSkipAiMissionRule;

    private readonly TurnTimerElapsedTooOftenRule mTurnTimerElapsedTooOftenRule;

    /// <summary>
    /// Order sets precedence: EvaluateRules returns the first non-null outcome, so a core death
    /// wins over a leave, a turn-timer breach or a skip reported in the same evaluation.
    /// </summary>
    private readonly AMissionEndRule[] mMissionEndRules;

    /// <summary>
    /// A one-way latch that keeps ProcessMissionOutcome from being called twice for one mission.
    /// </summary>
    private bool mMissionEndReached;

    public MissionEndSystem(IGameworldController gameworldController, IEntitySystem entitySystem, bool isAiMission) {
      mGameworldController = gameworldController;
      mIsAiMission = isAiMission;
      mPlayerLeftMissionRule = new PlayerLeftMissionRule(entitySystem);
      mSkipAiMissionRule = new SkipAiMissionRule(entitySystem, isAiMission);
      mTurnTimerElapsedTooOftenRule = new TurnTimerElapsedTooOftenRule(entitySystem);

      mMissionEndRules = new AMissionEndRule[] {
        new CoreDeathRule(entitySystem),
        mPlayerLeftMissionRule,
        mTurnTimerElapsedTooOftenRule,
        mSkipAiMissionRule
      };
    }

    #region ISkipTutorialMissionController Members

    public void OnSkipAiMission(ulong playerID) {
      mSkipAiMissionRule.OnAiMissionSkipped(playerID);
    }

    #endregion

    #region IPlayerLeaveMissionEndController Members

    public void OnPlayerLeftGame(ulong playerID) {
      Logger.Info("MissionEndSystem: Player {0} left mission", playerID);
      mPlayerLeftMissionRule.OnPlayerLeftGame(playerID);
    }

    #endregion

    #region IForcedEndTurnMissionEndController Members

    public void OnForcedEndTurn(ulong playerId) {
      mTurnTimerElapsedTooOftenRule.OnForcedEndTurn(playerId);
    }

    public void ResetForcedEndTurnCount(ulong playerId) {
      mTurnTimerElapsedTooOftenRule.ResetForcedEndTurnCountForPlayer(playerId);
    }

    #endregion

    #region IMissionEndEvaluator Members

    /// <summary>
    /// Returns early while no rule yields an outcome. The latch is set before processing, so a
    /// re-entrant Evaluate raised during processing also returns at once.
    /// </summary>
    public void Evaluate(ICommandContext context) {
      if (mMissionEndReached) {
        return;
      }

      IMissionOutcome missionOutcome = EvaluateRules(context);

      if (missionOutcome == null) {
        return;
      }

      mMissionEndReached = true;
      mGameworldController.ProcessMissionOutcome(missionOutcome);
    }

    #endregion

    private IMissionOutcome EvaluateRules(ICommandContext context) {
      foreach (AMissionEndRule missionEndRule in mMissionEndRules) {
        // The turn-timer rule never ends AI missions, even if forced end turns were recorded.
        if (mIsAiMission && missionEndRule is TurnTimerElapsedTooOftenRule) {
          continue;
        }

        IMissionOutcome missionOutcome = missionEndRule.Evaluate(context);

        if (missionOutcome != null) {
          return missionOutcome;
        }
      }

      return null;
    }
  }
}
