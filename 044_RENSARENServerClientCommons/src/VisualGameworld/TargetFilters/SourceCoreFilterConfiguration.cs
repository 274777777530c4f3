using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld.TargetFilters
{
    /// <summary>
    /// Stateless filter that targets the core of the source agent's player.
    /// </summary>
    public class SourceCoreFilterConfiguration : ITargetFilterConfiguration
    {
        private static SourceCoreFilterConfiguration sInstance;

        private SourceCoreFilterConfiguration() { }

        public static SourceCoreFilterConfiguration Instance => sInstance ?? (sInstance = new SourceCoreFilterConfiguration());

        public IEnumerable<int> ApplyTo(IVisualActivityParameterSource parameterSource, string visualizationHint)
        {
            var sourceTeam = new HashSet<int>(parameterSource.GetSourceTeamAgentIds());
            return parameterSource.AllCores.Where(sourceTeam.Contains);
        }

        public bool SupportsVisualizationHint => false;
    }
}
