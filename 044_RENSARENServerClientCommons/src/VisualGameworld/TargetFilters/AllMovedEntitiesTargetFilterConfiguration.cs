/*
 * Picks as targets the agents whose feedback is a move effect, through one shared, stateless
 * instance that is created on first use.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld.TargetFilters
{
    /// <summary>
    /// Stateless filter that targets the agents the activity moved, ignoring the visualization hint.
    /// </summary>
    public class AllMovedEntitiesTargetFilterConfiguration : ITargetFilterConfiguration
    {
        private static AllMovedEntitiesTargetFilterConfiguration sInstance;

        private AllMovedEntitiesTargetFilterConfiguration() { }

        public static AllMovedEntitiesTargetFilterConfiguration Instance => sInstance ?? (sInstance = new AllMovedEntitiesTargetFilterConfiguration());

        public IEnumerable<int> ApplyTo(IVisualActivityParameterSource parameterSource, string visualizationHint)
        {
            // The predicate tests each f with "is", so subclasses of AgentMoveEffectFeedback match
            // too. The visualization hint is never read.
            return parameterSource.GetAllAgentIDs(f => f is AgentMoveEffectFeedback);
        }

        public bool SupportsVisualizationHint => false;
    }
}
