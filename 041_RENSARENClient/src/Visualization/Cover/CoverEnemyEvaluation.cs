/*
 * Picks, among cover options, the one nearest or best facing an enemy: candidates are ranked by
 * squared distance, side directions by angle.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Visualization.CoverEvaluation;
using RENSAREN.Core.Compability.Interfaces.Math;
using Dalvevio.Core.Compatibility.AoT;

namespace RENSAREN.Client.Visualization.Cover
{
    public class CoverEnemyEvaluation : ICoverEnemyEvaluation
    {
        public CoverEvaluationCandidate GetCoverNearestToEnemy(IntVector2D coverPosition, IntVector2D enemyPosition, IEnumerable<CoverEvaluationCandidate> candidates)
        {
            // Ranking by squared distance gives the same order as by distance; the default value
            // is returned when there are no candidates.
            return candidates
                   .OrderByAotCompatible(c => (coverPosition + c.Direction - enemyPosition).SquaredAbs())
                   .FirstOrDefaultAotCompatible();
        }

        public IntVector2D GetNearestSidePosition(IntVector2D coverPosition, IntVector2D enemyPosition, IEnumerable<IntVector2D> candidates)
        {
            return First(candidates.OrderByDescendingAotCompatible(c => RateSidePosition(coverPosition, enemyPosition, c)));
        }

        private IntVector2D First(IEnumerable<IntVector2D> ordered)
        {
            var enumerator = ordered.GetEnumerator();
            enumerator.MoveNext();

            return enumerator.Current;
        }

        private float RateSidePosition(IntVector2D coverPosition, IntVector2D enemyPosition, IntVector2D coverDirection)
        {
            IntVector2D enemyRelativeToCover = enemyPosition - coverPosition;
            // Cosine of the angle between the side and the enemy offset. With cover (0,0) and
            // enemy (3,4), side (0,1) scores 4/5 = 0.8 and side (1,0) scores 3/5 = 0.6, so (0,1)
            // ranks first.
            return IntVector2D.DotProduct(coverDirection, enemyRelativeToCover) / (enemyRelativeToCover.Abs() * coverDirection.Abs());
        }
    }
}
