/*
 * A target filter that targets every agent the parameter source knows of, not only the agents
 * involved. Like the affected-agents filter, it is a lazily created shared instance that ignores
 * the visualization hint.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld.TargetFilters
{
    public class AllAgentsTargetFilterConfiguration : ITargetFilterConfiguration
    {
        private static AllAgentsTargetFilterConfiguration sInstance;

        private AllAgentsTargetFilterConfiguration() { }

        public static AllAgentsTargetFilterConfiguration Instance => sInstance ?? (sInstance = new AllAgentsTargetFilterConfiguration());

        public IEnumerable<int> ApplyTo(IVisualActivityParameterSource parameterSource, string visualizationHint)
        {
            return parameterSource.AllAgents;
        }

        public bool SupportsVisualizationHint => false;
    }
}
