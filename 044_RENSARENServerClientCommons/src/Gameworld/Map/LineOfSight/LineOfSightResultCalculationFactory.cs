/*
 * Builds a fresh LineOfSightComplexResult over the shared grid for each target. Each result keeps
 * per-walk state, namely the first-cell flag, cover and agents, so one cannot be reused across
 * lines.
 */
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection.Result;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Gameworld.Map.LineOfSight
{
    public class LineOfSightResultCalculationFactory : ILineOfSightResultCalculationFactory
    {
        private readonly IRuntimeGrid mGrid;

        public LineOfSightResultCalculationFactory(IRuntimeGrid grid)
        {
            mGrid = grid;
        }

        public ILineOfSightResultCalculation Create(IntVector2D to)
        {
            return new LineOfSightComplexResult(to, mGrid);
        }
    }
}
