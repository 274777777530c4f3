/*
 * Gives an entity a result that changes no logic state. Its visualization is a queue built in the
 * order added: first a wait for all players, then the end-resting item.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class EndRestingCalculation : ASharedEntityCalculation
	{
		public EndRestingCalculation()
		{
		}

		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
		{
			return new EndRestingCalculationResult(entity);
		}
	}

	class EndRestingCalculationResult : ACalculationResult
	{
		public EndRestingCalculationResult(Entity entity)
			: base(entity)
		{
		}

		public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			return LogicStateResult.Continue;
		}

		public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			return new Gameworld.VisualizationFeedback.VisualizationQueue("")
			{
				visualizationItemFactory.CreateWaitForAllPlayer(),
				visualizationItemFactory.CreateEndRestingVisualizationItem()
			};
		}
	}
}
