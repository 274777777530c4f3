using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld.TargetFilters
{
    /// <summary>
    /// Stateless filter that targets the agents of the source agent's player, ignoring the
    /// visualization hint.
    /// </summary>
    public class SourceTeamFilterConfiguration : ITargetFilterConfiguration
    {
        private static SourceTeamFilterConfiguration sInstance;

        private SourceTeamFilterConfiguration() { }

        public static SourceTeamFilterConfiguration Instance => sInstance ?? (sInstance = new SourceTeamFilterConfiguration());

        public IEnumerable<int> ApplyTo(IVisualActivityParameterSource parameterSource, string visualizationHint)
        {
            return parameterSource.GetSourceTeamAgentIds();
        }

        public bool SupportsVisualizationHint => false;
    }
}
