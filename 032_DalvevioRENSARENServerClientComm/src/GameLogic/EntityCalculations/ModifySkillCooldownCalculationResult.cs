/*
 * Result that changes the cooldown of one skill, chosen by id, on its target by a round count
 * through the cooldown system, unlike the variant that shifts every cooldown.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations {
	public class ModifySkillCooldownCalculationResult : ACalculationResult
	{
		private readonly int mRounds;
		private readonly int mSkillId;

		public ModifySkillCooldownCalculationResult(Entity target, int skillId, int rounds) : base(target)
		{
			this.mSkillId = skillId;
			this.mRounds = rounds;
		}

		public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			// Skill id and round count reach the cooldown system without any check here.
			gameworldInstance.CooldownSystem.ModifyCooldown(this.Target, this.mSkillId, this.mRounds);

			return ControlFlowResult.Continue;
		}
	}
}
