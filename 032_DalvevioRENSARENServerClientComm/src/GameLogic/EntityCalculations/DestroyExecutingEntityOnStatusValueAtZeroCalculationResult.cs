/*
 * Checks one status value of an executing entity and, when it is at or below zero, destroys that
 * entity through the inventory system on the source's behalf and tells processing to break; it
 * produces no visualization.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
	public class DestroyExecutingEntityOnStatusValueAtZeroCalculationResult : ICalculationResult
	{
		private readonly Entity mExecutingEntity;
		private readonly int mStatusValueId;
		private readonly Entity mSource;

		public DestroyExecutingEntityOnStatusValueAtZeroCalculationResult(Entity source, Entity executingEntity, int statusValueId)
		{
			this.mSource = source;
			this.mExecutingEntity = executingEntity;
			this.mStatusValueId = statusValueId;
		}

		public LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			StatusValue statusValue;

			// A status value the container does not hold counts as not depleted and leads to
			// Continue.
			if (this.mExecutingEntity.GetComponent<StatusValueContainer>().TryGet(this.mStatusValueId, out statusValue) && statusValue.Value <= 0)
			{
				gameworldInstance.MetaSystemsContext.InventorySystem.DestroyItemFromEntity(this.mExecutingEntity, this.mSource, 0);

				// Break after the destruction, so processing stops there; otherwise Continue.
				return LogicStateResult.Break;
			}

			return LogicStateResult.Continue;
		}

		public IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			return null;
		}
	}
}
