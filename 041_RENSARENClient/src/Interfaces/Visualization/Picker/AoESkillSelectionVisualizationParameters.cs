using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    /// <summary>
    /// What the parts need to show an area-of-effect skill aimed at an anchor cell: the evaluated
    /// targets, pattern and effect area, the skill, the cell of the active agent and the anchor.
    /// </summary>
    public class AoESkillSelectionVisualizationParameters
    {
        public AoESkillEvaluationResult SkillEvaluationResult { get; private set; }
        public RuntimeSkillData Skill { get; private set; }
        public IntVector2D ActiveAgentPosition { get; private set; }
        public IntVector2D AnchorPosition { get; private set; }

        public AoESkillSelectionVisualizationParameters(AoESkillEvaluationResult skillEvaluationResult, RuntimeSkillData skill, IntVector2D activeAgentPosition, IntVector2D anchorPosition)
        {
            SkillEvaluationResult = skillEvaluationResult;
            Skill = skill;
            ActiveAgentPosition = activeAgentPosition;
            AnchorPosition = anchorPosition;
        }
    }
}
