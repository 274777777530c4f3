/*
 * Targets every core and every agent of the parameter source, through one shared, stateless
 * instance that is created on first use.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld.TargetFilters
{
    /// <summary>
    /// Stateless filter that targets every core and every agent of the parameter source, ignoring the
    /// visualization hint.
    /// </summary>
    public class AllVisualEntitiesTargetFilterConfiguration : ITargetFilterConfiguration
    {
        private static AllVisualEntitiesTargetFilterConfiguration sInstance;

        private AllVisualEntitiesTargetFilterConfiguration() { }

        public static AllVisualEntitiesTargetFilterConfiguration Instance => sInstance ?? (sInstance = new AllVisualEntitiesTargetFilterConfiguration());

        public IEnumerable<int> ApplyTo(IVisualActivityParameterSource parameterSource, string visualizationHint)
        {
            // Concat is lazy: both collections are read only when the result is enumerated, cores
            // first and then agents. An id present in both appears twice, since nothing removes
            // duplicates.
            return parameterSource.AllCores.Concat(parameterSource.AllAgents);
        }

        public bool SupportsVisualizationHint => false;
    }
}
