/*
 * Rates a position from 0 to 1 by its distance to the nearest enemy or neutral. Enemies and
 * neutrals share one running minimum that starts at 100, and the rating is recomputed only when a
 * closer one is found. Enemies use a square-root curve against EnemySafetyDistance, neutrals a
 * squared curve against NeutralSafetyDistance.
 */
using System;
using System.Linq;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.RENSAREN.ServerClientCommons;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
	public class SafetyDistanceToEnemyAndNeutralActivityAssessment : AnActivityAssessment
	{
	
		#region Properties

		public int EnemySafetyDistance { private get; set; }
		public int NeutralSafetyDistance { private get; set; }

		#endregion

		#region Overrides of AnAbsoluteActivityAssessment

		protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity target, IntVector2D position)
		{
            float distanceToClosestEnemy = 100f;
            float rating = 1f;
            if (context.KnownEnemySnapshots.Any())
            {
                foreach (var enemy in context.AllEnemySnapshots)
                {
                    var enemyPosition = enemy.Entity.GetAgentGridPosition();
                    var tempDistance = position.CalculateCustomDistance(enemyPosition);
                    if (tempDistance < distanceToClosestEnemy)
                    {
                        distanceToClosestEnemy = tempDistance;
                        // With EnemySafetyDistance 4, an enemy at distance 1 rates sqrt(0.25) =
                        // 0.5, and one at 4 or more rates 1.
                        rating = Math.Min((float) Math.Sqrt(distanceToClosestEnemy / EnemySafetyDistance), 1f);
                    }
                }
            }

            if (context.KnownNeutralSnapshots.Any())
            {
                foreach (var neutral in context.AllNeutralSnapshots)
                {
                    var neutralPosition = neutral.Entity.GetAgentGridPosition();
                    var tempDistance = position.CalculateCustomDistance(neutralPosition);
                    // A neutral changes the rating only when it is closer than every enemy seen so
                    // far, so the rating follows whichever kind is nearest.
                    if (tempDistance < distanceToClosestEnemy)
                    {
                        distanceToClosestEnemy = tempDistance;
                        // With NeutralSafetyDistance 4, a neutral at 2 rates 0.25, while an enemy
                        // at 2 would rate about 0.71.
                        rating = Math.Min((float) Math.Pow(distanceToClosestEnemy / NeutralSafetyDistance, 2), 1f);
                    }
                }
            }

            // When nothing lies closer than 100, the initial rating of 1 is returned.
            return rating;
        }

		#endregion
    }
}
