/*
 * Produces a result for the entity that changes no state and returns Break from the logic phase.
 * For the visualization phase it asks the factory for a return-to-world-map item.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class ReturnToWorldMapCalculation : ASharedEntityCalculation
	{
		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
		{
			return new ReturnToWorldMapCalculationResult(entity);
		}
	}

	class ReturnToWorldMapCalculationResult : ACalculationResult
	{
		private readonly int mPlayerId;

		public ReturnToWorldMapCalculationResult(Entity entity) : base(entity)
		{
		}

		public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			// Break is returned without touching the target or the world, just as
			// SwitchToRestingCalculationResult does.
			return LogicStateResult.Break;
		}

		public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			return visualizationItemFactory.CreateReturnToWorldMapVisualizationItem(false, 0);
		}
	}
}
