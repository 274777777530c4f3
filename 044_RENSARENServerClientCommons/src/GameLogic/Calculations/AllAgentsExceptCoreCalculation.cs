/*
 * Picks as candidates every agent that has a CharacterAgentComponent, whatever its team; the team
 * id passed in is ignored.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class AllAgentsExceptCoreCalculation : AMultitargetCalculation
    {
        protected override IEnumerable<Agent> GetAffectedAgents(int teamId, IEntitySystem entitySystem)
        {
            return entitySystem.GetAllAgents().Where(entitySystem.HasComponent<CharacterAgentComponent>);
        }
    }
}
