using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld.TargetFilters
{
    /// <summary>
    /// Stateless filter that targets the agents the activity killed: those whose damage feedback
    /// leaves them without health, as the storyboards test it.
    /// </summary>
    public class AllDiedEntitiesTargetFilterConfiguration : ITargetFilterConfiguration
    {
        private static AllDiedEntitiesTargetFilterConfiguration sInstance;

        private AllDiedEntitiesTargetFilterConfiguration() { }

        public static AllDiedEntitiesTargetFilterConfiguration Instance => sInstance ?? (sInstance = new AllDiedEntitiesTargetFilterConfiguration());

        public IEnumerable<int> ApplyTo(IVisualActivityParameterSource parameterSource, string visualizationHint)
        {
            return parameterSource.GetAllAgentIDs(f => f is DamageEffectFeedback && ((DamageEffectFeedback)f).CurrentHealth <= 0);
        }

        public bool SupportsVisualizationHint => false;
    }
}
