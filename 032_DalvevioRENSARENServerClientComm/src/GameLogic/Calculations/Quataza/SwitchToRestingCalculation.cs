/*
 * Produces a result for the entity that changes no state and returns Break from the logic phase.
 * Its visualization method registers a start-resting item with the factory as a skill end item and
 * returns null, so the resting visual reaches the factory only through that registration.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SwitchToRestingCalculation : ASharedEntityCalculation
	{
		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
		{
			return new SwitchToRestingCalculationResult(entity);
		}
	}

	class SwitchToRestingCalculationResult : ACalculationResult
	{
		public SwitchToRestingCalculationResult(Entity entity) : base(entity)
		{
		}

		public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			return LogicStateResult.Break;
		}

		public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			visualizationItemFactory.AddSkillEndItem(visualizationItemFactory.CreateStartRestingVisualizationItem());
			return null;
		}
	}
}
