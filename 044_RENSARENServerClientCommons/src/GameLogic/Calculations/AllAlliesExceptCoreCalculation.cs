/*
 * Picks agents that have a CharacterAgentComponent and the source's team id, so the source itself
 * counts when it has that component.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class AllAlliesExceptCoreCalculation : AMultitargetCalculation
    {
        protected override IEnumerable<Agent> GetAffectedAgents(int teamId, IEntitySystem entitySystem)
        {
            return entitySystem.GetAllAgents()
                .Where(agent => entitySystem.HasComponent<CharacterAgentComponent>(agent) &&
                                entitySystem.GetComponent<TeamComponent>(agent).TeamID == teamId);
        }
    }
}
