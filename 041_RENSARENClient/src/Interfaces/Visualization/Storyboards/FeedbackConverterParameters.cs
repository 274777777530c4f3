using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Visualization.Storyboards
{
    /// <summary>
    /// The context one effect feedback is converted in: the skill, the agent that used it, the
    /// entity it hit, the source's core and the time slices of the skill's timeline. Filled by an
    /// object initializer for each conversion.
    /// </summary>
    public class FeedbackConverterParameters
    {
        public RuntimeSkillData SkillData { get; set; }
        public IVisualAgent SourceEntity { get; set; }
        public IVisualEntity TargetEntity { get; set; }
        public IVisualEntity SourceCore { get; set; }
        public TimeKeysToTimeSlices TimeSlices { get; set; }
    }
}
