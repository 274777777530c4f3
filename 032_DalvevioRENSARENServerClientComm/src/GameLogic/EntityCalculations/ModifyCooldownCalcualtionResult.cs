/*
 * Result that shifts all cooldowns of its target by a round count through the cooldown system,
 * then continues processing.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations {
	public class ModifyCooldownCalcualtionResult : ACalculationResult
	{
		/// <summary>
		/// Passed to the cooldown system unchanged; the meaning of its sign lies there.
		/// </summary>
		private readonly int mRounds;

		public ModifyCooldownCalcualtionResult(Entity target, int rounds) : base(target)
		{
			this.mRounds = rounds;
		}

		public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			gameworldInstance.CooldownSystem.ModifyCooldowns(this.Target, this.mRounds);

			return ControlFlowResult.Continue;
		}
	}
}
