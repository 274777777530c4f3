/*
 * Turn phases at which a spawn point can act, from mission start through turn, round, action and
 * state-change events.
 */
namespace RENSAREN.UnityCommons.Gameplay {
    public enum SpawnPointTurnPhase {
        StartMission,
        StartTurn,
        EndTurn,
        OnStateChange,
        EndRound,
        AfterAction,
        StartTurnOwnGroup
    }
}
