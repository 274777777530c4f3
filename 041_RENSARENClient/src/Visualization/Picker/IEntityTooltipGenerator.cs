/*
 * Builds tooltips for three skill outcomes: a valid use, an invalid use and a missing interaction
 * skill. Each receives the skill and its activity evaluation result. The invalid case also
 * receives the active entity, the activity data and the attacked entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Selection;
using RENSAREN.UnityCommons.Input;

namespace RENSAREN.Client.Visualization.Picker
{
	public interface IEntityTooltipGenerator
	{
		void GenerateValidTooltip(SkillDefinition skill, ActivityEvaluationResult evaluationResult);
		
		void GenerateInvalidSkillUsageTooltip(
			SkillDefinition skill, IActiveEntity activeEntity, ActivityEvaluationResult evaluationResult, ActivityData activities, Entity attackedEntity);
		
        void GenerateMissingSkillTooltip(SkillDefinition interactionSkill, ActivityEvaluationResult evaluationResult);
	}
}
