/*
 * Builds a result that sets the Armed flag of the target entity's ACallReinforcementsComponent to
 * the value configured on the calculation. The calculation copies Armed when it generates the
 * result, so later changes to the property leave results that were already built unchanged.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public class SetCallReinforcementsComponent: ASharedEntityCalculation
	{
		public bool Armed { get; set; }

		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters parameters, Entity entity)
		{
			return new SetCallReinforcementsComponentResult(entity, Armed);
		}
	}

	public class SetCallReinforcementsComponentResult : ACalculationResult
	{
		private readonly bool mArmed;


		public SetCallReinforcementsComponentResult(Entity target, bool armed) : base(target)
		{
			mArmed = armed;
		}

		public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			ACallReinforcementsComponent entityFlag;
			// An entity without the component is left as it is, and flow still continues.
			if (Target.TryGetComponent(out entityFlag))
			{
				entityFlag.Armed = mArmed;
			}

			return ControlFlowResult.Continue;
		}
	}
}
