/*
 * Gives every core id of the parameter source as the targets, whatever hint is passed. It does so
 * through one shared instance that is created on first use.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld.TargetFilters
{
    /// <summary>
    /// Stateless filter that targets every core of the parameter source, ignoring the visualization
    /// hint.
    /// </summary>
    public class AllCoresTargetFilterConfiguration : ITargetFilterConfiguration
    {
        private static AllCoresTargetFilterConfiguration sInstance;

        private AllCoresTargetFilterConfiguration() { }

        public static AllCoresTargetFilterConfiguration Instance => sInstance ?? (sInstance = new AllCoresTargetFilterConfiguration());

        public IEnumerable<int> ApplyTo(IVisualActivityParameterSource parameterSource, string visualizationHint)
        {
            // The source's AllCores is returned as it is, so the result is whatever that
            // collection yields.
            return parameterSource.AllCores;
        }

        /// <summary>
        /// False tells callers that ApplyTo ignores its hint argument.
        /// </summary>
        public bool SupportsVisualizationHint => false;
    }
}
