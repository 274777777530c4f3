using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;

namespace RENSAREN.Client.Visualization.Campaign
{
	/// <summary>
	/// Movement range of a campaign mission's active entity (the online client's visualization of
	/// the same name stands in RENSAREN.Client.Visualization.Picker): the reachable ranges the active
	/// entity holds are handed to every part, around the cell the entity stands on.
	/// </summary>
	public class MovementRangeVisualization : IMovementRangeVisualization
	{
		private readonly EntitySystem mEntitySystem;
		private readonly IActiveEntity mActiveEntity;
		private readonly IMovementRangeVisualizationPart[] mMovementRangeVisualizationParts;

		public MovementRangeVisualization(EntitySystem entitySystem, IActiveEntity activeEntity, IMovementRangeVisualizationPart[] movementRangeVisualizationParts)
		{
			mEntitySystem = entitySystem;
			mActiveEntity = activeEntity;
			mMovementRangeVisualizationParts = movementRangeVisualizationParts;
		}

		/// <summary>
		/// An entity without a grid position, or an active entity without reachable ranges, leaves
		/// the parts as they are; callers clear first with TurnOff.
		/// </summary>
		public void VisualizeReachableCells(IGenericVisualEntity activeEntity, MovementRangeFlags showMovementRange, int skillConfiguration, int skillId)
		{
			IPositionComponent positionComponent;
			if (activeEntity == null || mActiveEntity.ReachableRanges == null || !mEntitySystem.TryGetComponent(activeEntity.Entity, out positionComponent))
				return;

			var visualizationParameters = new MovementRangeVisualizationParameters(mActiveEntity.ReachableRanges, positionComponent.GridPosition);
			foreach (var visualizationPart in mMovementRangeVisualizationParts)
			{
				visualizationPart.Visualize(visualizationParameters, showMovementRange);
			}
		}

		public void TurnOff()
		{
			foreach (var visualizationPart in mMovementRangeVisualizationParts)
			{
				visualizationPart.Clear();
			}
		}

		public void Dispose()
		{
			foreach (var visualizationPart in mMovementRangeVisualizationParts)
			{
				visualizationPart.Dispose();
			}
		}
	}
}
