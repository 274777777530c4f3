/*
 * Chooses among cover options relative to an enemy cell. One method returns the candidate nearest
 * the enemy, the other the side position nearest it, and each works from a cover position and a
 * candidate list the caller supplies.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using System.Collections.Generic;

namespace RENSAREN.Client.Interfaces.Visualization.CoverEvaluation
{
    public interface ICoverEnemyEvaluation
    {
        CoverEvaluationCandidate GetCoverNearestToEnemy(
            IntVector2D coverPosition,
            IntVector2D enemyPosition,
            IEnumerable<CoverEvaluationCandidate> candidates);

        IntVector2D GetNearestSidePosition(
            IntVector2D coverPosition,
            IntVector2D enemyPosition,
            IEnumerable<IntVector2D> candidates);
    }
}
