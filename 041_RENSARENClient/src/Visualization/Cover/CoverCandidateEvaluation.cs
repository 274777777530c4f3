/*
 * Answers cover questions on the map grid: which orthogonal neighbours of a cell give it cover,
 * and which sides stay open after stepping one cell in a given direction. Both methods read the
 * game grid of the map representation, and cover between cells is decided by its line-of-sight
 * system.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.Client.Interfaces.Visualization.CoverEvaluation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;

namespace RENSAREN.Client.Visualization.Cover
{
    public class CoverCandidateEvaluation : ICoverCandidateEvaluation
    {
        private readonly IMapRepresentation mMapRepresentation;
        /// <summary>
        /// The four orthogonal unit offsets, checked in this order; results report these offsets,
        /// not absolute cells.
        /// </summary>
        private readonly IntVector2D[] mPossiblePositions = new IntVector2D[] { new IntVector2D(0, 1), new IntVector2D(0, -1), new IntVector2D(1, 0), new IntVector2D(-1, 0) };

        public CoverCandidateEvaluation(IMapRepresentation mapRepresentation)
        {
            mMapRepresentation = mapRepresentation;
        }

        /// <summary>
        /// Lazy iterator: the grid and line-of-sight checks run during enumeration and again on
        /// each re-enumeration. Off-grid neighbours and those giving NoCover at the source are
        /// skipped.
        /// </summary>
        public IEnumerable<IntVector2D> GetCoverResultCandidates(IntVector2D position)
        {
            foreach (var possible in mPossiblePositions)
            {
                var candidate = position + possible;
                if (mMapRepresentation.GameGrid.IsPositionOnGrid(candidate))
                {
                    var coveredness = mMapRepresentation.LineOfSightDetectionSystem.DetectCover(position, candidate).CoverAtSource;
                    if (coveredness.CoverType == CellCoverType.NoCover)
                        continue;

                    yield return possible;
                }
            }
        }

        public IEnumerable<IntVector2D> GetCoverFreeSides(IntVector2D position, IntVector2D direction)
        {
            // For position (2,2) and direction (1,0), leftRotated is (0,-1), the moved cell is
            // (3,2), and the sides checked are (3,1) and (3,3). A side counts as free when it is
            // on the grid and not FullCover, and the left side is added first.
            IntVector2D leftRotated = new IntVector2D(direction.Y, -direction.X);
            IntVector2D positionAfterCoverMove = position + direction;

            List<IntVector2D> freeSides = new List<IntVector2D>();

            IntVector2D leftSide = positionAfterCoverMove + leftRotated;
            IntVector2D rightSide = positionAfterCoverMove - leftRotated;

            if (mMapRepresentation.GameGrid.IsPositionOnGrid(leftSide) && mMapRepresentation.GameGrid[leftSide].CoverType != CellCoverType.FullCover)
                freeSides.Add(leftRotated);
                
            if (mMapRepresentation.GameGrid.IsPositionOnGrid(rightSide) && mMapRepresentation.GameGrid[rightSide].CoverType != CellCoverType.FullCover)
                freeSides.Add(leftRotated * -1);

            return freeSides;
        }
    }
}
