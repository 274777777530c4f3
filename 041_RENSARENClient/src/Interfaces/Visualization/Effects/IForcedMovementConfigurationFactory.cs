/*
 * Turns one effect feedback into a sequence of forced movement configurations, which may hold any
 * number of entries.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines;
using System.Collections.Generic;

namespace RENSAREN.Client.Interfaces.Visualization.Effects
{
    public interface IForcedMovementConfigurationFactory
    {
        IEnumerable<ForcedMovementConfiguration> CreateForceMovementConfigurations(IEffectFeedback effectFeedback);
    }
}
