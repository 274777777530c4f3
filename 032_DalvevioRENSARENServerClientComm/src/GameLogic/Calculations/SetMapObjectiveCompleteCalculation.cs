/*
 * Marks the battle objective as completed through the gameworld's IBattleObjectivesSystem when the
 * result is applied. The target entity is handed to the base result but not used by the state
 * change, so every target triggers the same completion call.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public class SetMapObjectiveCompleteCalculation: ASharedEntityCalculation
	{
		[UsedImplicitly]
		public SetMapObjectiveCompleteCalculation()
		{ }

		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
		{
			return new SetMapObjectiveCompleteCalculationResult(entity);
		}
	}

	public class SetMapObjectiveCompleteCalculationResult : ACalculationResult
	{

		public SetMapObjectiveCompleteCalculationResult(Entity target) : base(target)
		{ }

		public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)

		{
			gameworldInstance.Get<Systems.IBattleObjectivesSystem>().SetObjectiveCompleted();
			return LogicStateResult.Continue;
		}

	}
}
