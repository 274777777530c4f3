/*
 * Creates cover-detection result calculations that read the runtime grid supplied at construction.
 */
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection.Result;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Gameworld.Map.LineOfSight
{
    public class CoverDetectionResultCalculationFactory : ILineOfSightResultCalculationFactory
    {
        private readonly IRuntimeGrid mGrid;

        public CoverDetectionResultCalculationFactory(IRuntimeGrid grid)
        {
            mGrid = grid;
        }

        public ILineOfSightResultCalculation Create(IntVector2D to)
        {
            // Each call returns a fresh calculation sharing the one grid, so no calculation state
            // carries over between calls.
            return new CoverDetectionResultCalculation(mGrid);
        }
    }
}
