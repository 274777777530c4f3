/*
 * Decides how a victim's death cry sounds. The source is treated as the killer and the target as
 * the victim, and a result is recorded for the victim. When that result is applied, the cry
 * becomes muffled only if stealth kills are allowed, the workspace marks a stealth kill, the
 * killer has a silent killer component and the victim has a death cry component.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SetDeathCryTypeCalculation : AnEntityCalculation
	{
		public override void ApplyTo(EntityCalculationParameters parameters)
		{
			Entity killer = parameters.Source;
			Entity victim = parameters.Target;

			parameters.ResultBuilder.AddEntityResult(victim, new SetDeathCryTypeCalculationResult(killer, victim,parameters));
		}
	}

	public class SetDeathCryTypeCalculationResult : ACalculationResult
	{
		private readonly Entity mKiller;
		private readonly EntityCalculationParameters mParameters;

		public SetDeathCryTypeCalculationResult(Entity killer, Entity target, EntityCalculationParameters parameters)
			: base(target)
		{
			mKiller = killer;
			// The stored parameters are read when the result is applied, not when it is created.
			mParameters = parameters;
		}

		public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			DeathCryComponent cry;
			// If any check fails, the death cry keeps whatever value it already had.
			if (mParameters.CanStealthKill == true && mParameters.SourceWorkspace.IsStealthKill == true && mKiller.HasComponent<SilentKillerComponent>() == true
				&& Target.TryGetComponent(out cry) == true)
			{
				cry.DeathCry = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.DeathCryType.Muffled;
			}

			return LogicStateResult.Continue;
		}
	}

}
