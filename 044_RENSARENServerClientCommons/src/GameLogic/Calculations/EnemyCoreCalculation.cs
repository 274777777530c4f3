/*
 * Picks the core agents, those with a CoreComponent, from every team other than the source's;
 * ToArray runs the selection as soon as GetAffectedAgents is called.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class EnemyCoreCalculation : AMultitargetCalculation
    {
        #region Methods
        protected override IEnumerable<Agent> GetAffectedAgents(int teamId, IEntitySystem entitySystem)
        {
            return entitySystem.GetAllAgents()
                .Where(agent => entitySystem.HasComponent<CoreComponent>(agent) &&
                                entitySystem.GetComponent<TeamComponent>(agent).TeamID != teamId).ToArray();
        }
        #endregion
    }

}
