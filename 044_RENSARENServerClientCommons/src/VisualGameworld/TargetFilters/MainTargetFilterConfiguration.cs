using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld.TargetFilters
{
    /// <summary>
    /// Stateless filter that targets the activity's main target, or nothing when it has none.
    /// </summary>
    public class MainTargetFilterConfiguration : ITargetFilterConfiguration
    {
        private static MainTargetFilterConfiguration sInstance;

        private MainTargetFilterConfiguration() { }

        public static MainTargetFilterConfiguration Instance => sInstance ?? (sInstance = new MainTargetFilterConfiguration());

        public IEnumerable<int> ApplyTo(IVisualActivityParameterSource parameterSource, string visualizationHint)
        {
            if (parameterSource.MainTarget.HasValue)
                yield return parameterSource.MainTarget.Value;
        }

        public bool SupportsVisualizationHint => false;
    }
}
