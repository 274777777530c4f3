using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld.TargetFilters
{
    /// <summary>
    /// Stateless filter that targets the agent that ran the activity.
    /// </summary>
    public class SourceFilterConfiguration : ITargetFilterConfiguration
    {
        private static SourceFilterConfiguration sInstance;

        private SourceFilterConfiguration() { }

        public static SourceFilterConfiguration Instance => sInstance ?? (sInstance = new SourceFilterConfiguration());

        public IEnumerable<int> ApplyTo(IVisualActivityParameterSource parameterSource, string visualizationHint)
        {
            yield return parameterSource.Source;
        }

        public bool SupportsVisualizationHint => false;
    }
}
