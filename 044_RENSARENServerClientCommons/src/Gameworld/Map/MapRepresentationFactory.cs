/*
 * Assembles a map representation for one runtime grid. It builds the line-of-sight system, a
 * reachability calculator and a pathfinder over that same grid and hands them to
 * MapRepresentation. Create also builds a cell composite container from every cell position and
 * the given status-effect dispatcher factory.
 */
using RENSAREN.Core.Compability.Gameplay.Detection;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection.Result;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Gameworld.Map.LineOfSight;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Pathfinding;

namespace RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class MapRepresentationFactory : IMapRepresentationFactory
    {
        private readonly IRuntimeGrid mGrid;

        public MapRepresentationFactory(IRuntimeGrid grid)
        {
            mGrid = grid;
        }

        public IMapRepresentation Create(Dalvevio.GameLogic.StatusEffects.IStatusEffectDispatcherFactory statusEffectDispatcherFactory)
        {
            var losDetectionSytem = CreateLineOfSightDetectionSystem(mGrid);
            var cellCompositeContainer = CreateCellCompositeContainer(mGrid.GetAllCellPositions(), statusEffectDispatcherFactory);

            return new MapRepresentation(mGrid, new ReachabilityCalculator(mGrid), new Pathfinder(mGrid), losDetectionSytem);
        }

        private static CellCompositeContainer CreateCellCompositeContainer(System.Collections.Generic.IEnumerable<Core.Compatibility.Math.IntVector2D> gridPositions, Dalvevio.GameLogic.StatusEffects.IStatusEffectDispatcherFactory statusEffectDispatcher)
        {
            return new CellCompositeContainer(gridPositions, statusEffectDispatcher);
        }

        private static LineOfSightDetectionSystem CreateLineOfSightDetectionSystem(IRuntimeGrid grid)
        {
            // One Bresenham calculation instance is shared by both detectors, so they walk
            // identical cell sequences for the same endpoints.
            var calculationAlgorithm = new BresenhamLineOfSightCalculation();

            var coverCalculationFactory = new LineOfSightResultCalculationFactory(grid);
            // The area detector evaluates cells through LineOfSightComplexResult. Its walks
            // therefore stop at agents and full cover and collect the agents they pass.
            var areaLoSDetection = new LineOfSightDetection(calculationAlgorithm, coverCalculationFactory);

            // Only the result factory differs from the area detector, so the two detectors differ
            // in how each cell is judged, not in which cells they visit.
            var coverBresenhamDetection = new LineOfSightDetection(calculationAlgorithm, new CoverDetectionResultCalculationFactory(grid));

            return new LineOfSightDetectionSystem(areaLoSDetection, coverBresenhamDetection);
        }
    }
}
