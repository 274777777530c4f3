/*
 * Reports whether no hostile of the first player-controlled team is still active. Every member of
 * each team hostile to it must be dead, despawned or pacified.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class MapIsPacifiedCondition : AnEntityCondition
    {
        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
        {
            var teamComponent = entityCalculationParameters.GameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
            // Only the first team from GetAllPlayerControllerTeams is considered, and ElementAt(0)
            // throws when that sequence is empty.
            var team = teamComponent.GetAllPlayerControllerTeams().ToList().ElementAt(0);

            // Any looks for a live, unpacified member in each hostile team. With no hostile teams
            // the result is true.
            return !teamComponent.GetAllHostileTeamsForTeam(team)
                .Any(t => t.Any(e => !e.IsAgentDeadOrDespawned() && !e.IsAgentPacified()));
        }
    }
}
