/*
 * Marks an agent's cell on the grid with one fixed prefab during movement-range, attack-range,
 * area-of-effect and opponent visualization. Every public Visualize overload pulls the relevant
 * position from its parameter object and funnels it into the private overload. That overload asks
 * the cell visualization to show the prefab chosen at construction.
 */
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Client.Visualization.Picker
{
	public class ActiveAgentPositionVisualization : Interfaces.Visualization.Picker.IMovementRangeVisualizationPart, IAttackRangeVisualizationPart, IAoESkillSelectionVisualizationPart,
		IOpponentVisualizationPart
	{
		/// <summary>
		/// Prefab for the active agent's cell, while InactivePrefab below is the opponent's
		/// variant. Either can be passed to the constructor as the prefab to show.
		/// </summary>
		public static readonly VisualizationPrefab ActivePrefab = new VisualizationPrefab(@"GUI\Prefabs\GridPlayerPos_UI_Prefab", 0.1f, "gridplane");
		public static readonly VisualizationPrefab InactivePrefab = new VisualizationPrefab(@"GUI\Prefabs\GridPlayerOpponentPos_UI_Prefab", 0.1f, "gridplane");

		private readonly ICellVisualization mCellVisualization;
		private readonly VisualizationPrefab mPrefab;

		public ActiveAgentPositionVisualization(ICellVisualization cellVisualization, VisualizationPrefab prefab)
		{
			mCellVisualization = cellVisualization;
			mPrefab = prefab;
		}

		public void Visualize(Interfaces.Visualization.Picker.MovementRangeVisualizationParameters visualizationParameters)
		{
			Visualize(visualizationParameters.ActiveAgentPosition);
		}

		public void Visualize(SkillSelectionVisualizationParameters visualizationParameters)
		{
			Visualize(visualizationParameters.ActiveAgentPosition);
		}

		public void Visualize(AoESkillSelectionVisualizationParameters visualizationParameters)
		{
			Visualize(visualizationParameters.ActiveAgentPosition);
		}

		private void Visualize(IntVector2D activeAgentPosition)
		{
			mCellVisualization.ShowPrefab(activeAgentPosition, mPrefab);
		}

		public void Visualize(OpponentVisualizationParameters visualizationParameters)
		{
			Visualize(visualizationParameters.AgentPosition);
		}

		/// <summary>
		/// Clear and Dispose do the same thing: both call ClearAll on the cell visualization.
		/// </summary>
		public void Clear()
		{
			mCellVisualization.ClearAll();
		}

		public void Dispose()
		{
			mCellVisualization.ClearAll();
		}
	}
}
