/*
 * Takes victory evaluation results through Track and reports whether the mission has ended and
 * which players and teams won, each as a sequence of integer ids.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface IMissionOutcomeTrackingSystem
    {
        bool HasMissionEnded { get; }

        void Track(VictoryEvaluationResult victoryEvaluationResult);

        System.Collections.Generic.IEnumerable< int > GetVictoriousPlayers();
        System.Collections.Generic.IEnumerable< int > GetVictoriousTeams();

        
    }
}
