using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback
{
    /// <summary>
    /// Defines an interface to publish visualization elements to the immediate Gameworld instance.
    /// </summary>
    public interface IVisualizationPublisher
    {
        /// <summary>
        /// Raised when a skill visualization is published.
        /// </summary>
        event EventHandler<VisualizationSkillEventArgs> OnActivityVisualization;

        void Publish(VisualizationSkillEventArgs visualizationSkillEventArgs);

        void Publish(VisualizationUnit visualizationUnit);

        void Publish(IVisualizationItem visualizationItem);
    }
}
