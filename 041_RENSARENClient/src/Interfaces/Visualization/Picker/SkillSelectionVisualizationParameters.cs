using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    /// <summary>
    /// What the parts need to show a selected skill: the evaluated targets and pattern area, the
    /// skill and the cell of the active agent.
    /// </summary>
    public class SkillSelectionVisualizationParameters
    {
        public SkillEvaluationResult SkillEvaluationResult { get; private set; }
        public RuntimeSkillData Skill { get; private set; }
        public IntVector2D ActiveAgentPosition { get; private set; }

        public SkillSelectionVisualizationParameters(SkillEvaluationResult skillEvaluationResult, RuntimeSkillData skill, IntVector2D activeAgentPosition)
        {
            SkillEvaluationResult = skillEvaluationResult;
            Skill = skill;
            ActiveAgentPosition = activeAgentPosition;
        }
    }
}
