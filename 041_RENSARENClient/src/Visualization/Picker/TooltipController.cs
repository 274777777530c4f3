/*
 * Generates tooltips for the active skill on the pointer target each update. A successful
 * evaluation yields a valid-usage tooltip. A failed one yields an invalid-usage tooltip only for
 * skills that are neither AoE nor position skills. Nothing is generated when highlighting is
 * suppressed or the evaluation returns null.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using RENSAREN.Client.Selection;

namespace RENSAREN.Client.Visualization.Picker
{
	public class TooltipController : ASkillHighlightingController
	{
		private readonly ActivityData mActivities;

		private readonly IEntityTooltipGenerator mTooltipGenerator;

		public TooltipController(IPointerTracker pointerTracker, IActiveEntity activeEntity, IEntityTooltipGenerator tooltipGenerator, ActivityData activities)
			: base(activeEntity, pointerTracker)
		{
			mTooltipGenerator = tooltipGenerator;
			mActivities = activities;
		}

		protected override void Update()
		{
			if (!SuppressHighlighting())
			{
				ActivityEvaluationResult activityEvaluationResult = EvaluateTarget();
				if (activityEvaluationResult != null)
				{
					SkillDefinition skillDefinition = UsedSkill();
					if (!activityEvaluationResult.SkillWasSuccessful)
					{
						if (!ActiveEntity.ActiveSkill.IsAoESkill && !ActiveEntity.ActiveSkill.IsPositionSkill)
						{
							// Passes the activity data and the entity behind the last pointer
							// position's visual entity along with the skill and failed evaluation.
							mTooltipGenerator.GenerateInvalidSkillUsageTooltip(skillDefinition, ActiveEntity, activityEvaluationResult, mActivities, LastPosition.VisualEntity.Entity);
						}
					}
					else
					{
						mTooltipGenerator.GenerateValidTooltip(skillDefinition, activityEvaluationResult);
					}
				}
			}
		}

		private SkillDefinition UsedSkill()
		{
			return ActiveEntity.ActiveSkill.Skill;
		}
	}
}
