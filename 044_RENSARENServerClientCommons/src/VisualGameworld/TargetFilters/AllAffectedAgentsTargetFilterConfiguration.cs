using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld.TargetFilters
{
    /// <summary>
    /// A target filter that targets every agent involved in the visual activity. One shared
    /// instance is created on the first access to Instance and reused after that. The visualization
    /// hint is ignored.
    /// </summary>
    public class AllAffectedAgentsTargetFilterConfiguration : ITargetFilterConfiguration
    {
        private static AllAffectedAgentsTargetFilterConfiguration sInstance;

        private AllAffectedAgentsTargetFilterConfiguration() { }

        public static AllAffectedAgentsTargetFilterConfiguration Instance => sInstance ?? (sInstance = new AllAffectedAgentsTargetFilterConfiguration());

        public IEnumerable<int> ApplyTo(IVisualActivityParameterSource parameterSource, string visualizationHint)
        {
            return parameterSource.GetAllInvolvedAgentIDs();
        }

        /// <summary>
        /// Returning false tells callers that this filter does not use the hint argument of
        /// ApplyTo.
        /// </summary>
        public bool SupportsVisualizationHint => false;
    }
}
