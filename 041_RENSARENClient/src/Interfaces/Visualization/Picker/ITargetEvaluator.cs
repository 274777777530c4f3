/*
 * Evaluates a skill for the active entity and returns a SkillEvaluationResult.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface ITargetEvaluator
    {
        SkillEvaluationResult EvaluateSkill(
            IVisualEntity activeEntity,
            RuntimeSkillData skill);

        /// <summary>
        /// The area-of-effect variant also needs the anchor cell and returns its own
        /// AoESkillEvaluationResult type.
        /// </summary>
        AoESkillEvaluationResult EvaluateAoESkill(
            IVisualEntity activeEntity,
            RuntimeSkillData skill,
            IntVector2D anchorPosition);
    }
}
