/*
 * Adds, when applied to an activity, a result for the activity's source entity that carries the
 * skill id and configuration id set on this calculation. When that result is applied, it looks the
 * skill up in the static game data, finds where the configuration sits in the skill's list, and
 * stores that position as the target's selection. An unknown skill or configuration id leaves the
 * state untouched, and Continue is returned in every case.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class ChangeSkillConfigurationCalculation : ASourceCalculation
	{
		public int SkillId { get; set; }

		public int SkillConfigurationId { get; set; }

		/// <summary>
		/// The parameterless constructor is kept for creation without a direct call; the properties
		/// are then filled in afterwards.
		/// </summary>
		[UsedImplicitly]
		public ChangeSkillConfigurationCalculation() { }

		public override void ApplyTo(ActivityParameters activityContext)
		{
			activityContext.ResultBuilder.AddSourceResult(new ChangeSkillConfigurationCalculationResult(
				activityContext.Source,
				this.SkillId,
				this.SkillConfigurationId));
		}
	}

	public class ChangeSkillConfigurationCalculationResult : ACalculationResult
	{
		private readonly int mSkillId;
		private readonly int mSkillConfigurationId;

		public ChangeSkillConfigurationCalculationResult
			(Entity target, int skillId, int skillConfigurationId) : base(target)
		{
			mSkillId = skillId;
			mSkillConfigurationId = skillConfigurationId;
		}

		public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			if (gameworldInstance.StaticData.GameData.Skills.TryGet(mSkillId, out SkillDefinition skillDefinition))
			{
				// FindIndex returns -1 when no configuration has the id, and the range check then
				// skips the store. For example, configurations with ids 5 and 7 and a wanted id of
				// 7 give index 1.
				var index = skillDefinition.Configurations.FindIndex(config => config.Id == mSkillConfigurationId);
				if (index >= 0 && index < skillDefinition.Configurations.Count)
				{
					// What is stored is the list position, not the configuration id.
					skillDefinition.SkillConfigurationSelection.Store(skillDefinition, Target, index);
				}
			}

			return ControlFlowResult.Continue;
		}
	}
}
