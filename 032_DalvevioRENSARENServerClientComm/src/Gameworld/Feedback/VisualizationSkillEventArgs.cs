/*
 * Carries one visualization item and its Guid as event arguments. They come either from a skill
 * activity evaluation result's id and visualization, or from a Guid and item given directly.
 */
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback
{
    public sealed class VisualizationSkillEventArgs : EventArgs
    {
        public Guid Guid { get; private set; }
        public ServerClientCommons.GameLogic.Visualization.IVisualizationItem VisualItem { get; private set; }

        public VisualizationSkillEventArgs(Skills.ActivityEvaluationResult result)
        {
            Guid = result.Id;
            VisualItem = result.Visualization;
        }

        public VisualizationSkillEventArgs(Guid guid, ServerClientCommons.GameLogic.Visualization.IVisualizationItem visualItem)
        {
            Guid = guid;
            VisualItem = visualItem;
        }
    }
}
