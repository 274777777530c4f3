/*
 * Converts one effect feedback into a visualization item. It uses the source agent, the skill, the
 * affected entity, the source core and the timing slices, and returns that item so it can be
 * queued with the others.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Visualization.Storyboards
{
    public interface IEffectFeedbackToVisualizationItemConverter
    {
        IVisualizationItem ConvertEffectFeedbacks(
            IVisualAgent source,
            RuntimeSkillData runtimeSkillData,
            AnEffectFeedback effectFeedback,
            IVisualEntity visualEntity,
            IVisualEntity sourceCore,
            TimeKeysToTimeSlices timeSlices);
    }
}
