/*
 * Draws cell-area outlines for movement range, spawn range and skill attack areas by running the
 * area through the marching-squares contouring grid and painting the result. Movement and spawn
 * ranges use the default outline painter, while skill areas use the painter named by the skill's
 * outline prefab id. Each call clears the previous outline before painting, so a new outline
 * replaces the old one.
 */
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Interfaces.Visualization.Picker.MarchingSquares;
using RENSAREN.Client.Visualization.Picker.MarchingSquares;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.UnityCommons.Interfaces;
using Dalvevio.Unity.ResourceLoading;

namespace RENSAREN.Client.Visualization.Picker
{
    using IContouringGrid = RENSAREN.Client.Interfaces.Visualization.Picker.MarchingSquares.IContouringGrid;
    using IContouringGridVisualizer = RENSAREN.Client.Interfaces.Visualization.Picker.MarchingSquares.IContouringGridVisualizer;
    public class OutlineVisualizer : Interfaces.Visualization.Picker.IMovementRangeVisualizationPart, IAttackRangeVisualizationPart, IAoESkillSelectionVisualizationPart, ISpawnRangeVisualizationPart
    {
        private readonly IContouringGrid mContouringGrid;
        private readonly IContouringGridVisualizer mContouringGridVisualizer;

        /// <summary>
        /// Wires the default object graph: a painter repository loading through
        /// UnityResources.Instance, a visualizer that maps grid to world coordinates, and a new
        /// contouring grid.
        /// </summary>
        public static OutlineVisualizer Create(string outlineMarkerContainerId, IGridCoordinateMapper gridCoordinateMapper)
        {
            var contouringGridVisualizer = new ContouringGridVisualizer(new OutlinePainterRepository(outlineMarkerContainerId, UnityResources.Instance), gridCoordinateMapper);
            return new OutlineVisualizer(new ContouringGrid(), contouringGridVisualizer);
        }

        public OutlineVisualizer(IContouringGrid contouringGrid, IContouringGridVisualizer contouringGridVisualizer)
        {
            mContouringGrid = contouringGrid;
            mContouringGridVisualizer = contouringGridVisualizer;
        }

        public void Visualize(Interfaces.Visualization.Picker.MovementRangeVisualizationParameters visualizationParameters)
        {
            Visualize(visualizationParameters.ReachableCells);
        }

        public void Visualize(SkillSelectionVisualizationParameters visualizationParameters)
        {
            // Only the attack pattern area of the skill evaluation is outlined, with the skill's
            // OutlinePrefab used as the painter's container id.
            Visualize(visualizationParameters.SkillEvaluationResult.AttackPatternArea, visualizationParameters.Skill.OutlinePrefab);
        }

        public void Visualize(AoESkillSelectionVisualizationParameters visualizationParameters)
        {
            Visualize(visualizationParameters.SkillEvaluationResult.AttackPatternArea, visualizationParameters.Skill.OutlinePrefab);
        }

        public void Visualize(SpawnRangeVisualizationParameters visualizationParameters)
        {
            Visualize(visualizationParameters.ReachableCells);
        }

        private void Visualize(ICellPositionSet outlinedArea)
        {
            // Clearing has to happen before the visualizer switches painters, because it only
            // clears the painter current at that moment; after the switch the old segments would
            // remain.
            Clear();
            var contouringCells = mContouringGrid.GetContouringCells(outlinedArea);
            mContouringGridVisualizer.VisualizeDefault(contouringCells);
        }

        private void Visualize(ICellPositionSet outlinedArea, string outlineName)
        {
            Clear();
            var contouringCells = mContouringGrid.GetContouringCells(outlinedArea);
            mContouringGridVisualizer.Visualize(contouringCells, outlineName);
        }

        public void Clear()
        {
            mContouringGridVisualizer.Clear();
        }

        /// <summary>
        /// Disposing only removes the painted segments; cached painters and loaded containers stay
        /// referenced by the repository.
        /// </summary>
        public void Dispose()
        {
            mContouringGridVisualizer.Clear();
        }
    }
}
