using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.ActionDefinitions
{
    /// <summary>
    /// Every action the agents may plan with, and the pool of actions open to each role. Both are
    /// built once on first use and then shared by all planners, which is why the AI system touches
    /// AllActions before the planning threads start.
    /// </summary>
    public static class AIAgentActionDefinitions
    {
        private static readonly object sLock = new object();
        private static List<AIAgentActionDefinition> sAllActions;
        private static readonly Dictionary<AIAgentRole, List<AIAgentActionDefinition>> sRoleActionPools = new Dictionary<AIAgentRole, List<AIAgentActionDefinition>>();

        public static List<AIAgentActionDefinition> AllActions()
        {
            lock (sLock)
            {
                return sAllActions ?? (sAllActions = AIAgentMovementActionDefinitionRepository.Get());
            }
        }

        /// <summary>
        /// The actions whose role pool holds the role, in the order of AllActions.
        /// </summary>
        public static List<AIAgentActionDefinition> GetRoleActionPool(AIAgentRole role)
        {
            var allActions = AllActions();
            lock (sLock)
            {
                List<AIAgentActionDefinition> pool;
                if (!sRoleActionPools.TryGetValue(role, out pool))
                {
                    pool = allActions.Where(a => a.Roles.Contains(role)).ToList();
                    sRoleActionPools[role] = pool;
                }
                return pool;
            }
        }
    }
}
