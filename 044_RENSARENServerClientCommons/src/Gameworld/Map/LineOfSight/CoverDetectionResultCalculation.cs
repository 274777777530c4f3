/*
 * Computes a cover result along a line of sight: the first point checked is passed over, and the
 * grid cell's cover type at the next point becomes Result.
 */
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection.Result;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Gameworld.Map.LineOfSight
{
    public class CoverDetectionResultCalculation : ILineOfSightResultCalculation
    {
        private readonly IRuntimeGrid mGrid;

        /// <summary>
        /// Starts false and is set by the first CheckPoint call, never reset, so each later call
        /// overwrites Result and returns false.
        /// </summary>
        private bool mIsFinalPoint;

        public CoverDetectionResultCalculation(IRuntimeGrid grid)
        {
            mGrid = grid;
        }


        public bool CheckPoint(IntVector2D currentPosition)
        {
            if (!mIsFinalPoint)
                return mIsFinalPoint = true;

            Result = new CoverResult(mGrid[currentPosition].CoverType);

            return false;
        }

        private ILineOfSightResult rs;

        /// <summary>
        /// Null until CheckPoint has run at least twice.
        /// </summary>
        public ILineOfSightResult Result
        {
            get { return rs; }
            private set { rs = value; }
        }
    }
}
