/*
 * Rates how far a move to a position closes the distance to the provider's target positions, or
 * opens it when Reverse is set. Current and new distances are aggregated, the gain is divided by a
 * range, scaled by a walk or sprint malus and clamped to 0..1.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using System;
using System.Linq;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
	public class PositionProximityActivityAssessment : ATargetPositionActivityAssessment
	{
		/// <summary>
		/// Max and Min pick the target with the longest or shortest current distance and use that
		/// same target's new distance. Average averages the current and new distances separately.
		/// </summary>
		public enum AggregationType
		{
			Min,
			Max,
			Average
		}

		#region Properties

		public AggregationType Aggregation { get; set; } = AggregationType.Average;
		public float InSprintRangeMalus { get; set; }
		public float InWalkRangeMalus { get; set; }

		public bool Reverse { get; set; }

		#endregion

		#region Overrides of ATargetPositionAssessment

		protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
		{
			if(!ActivityAssessmentTargetPositionProvider.VerifyTarget(this, context, agentActivity, target, position))
			{
				return 0;
			}
			IntVector2D sourcePosition = context.AIAgent.GridPosition;
		    // Staying in place changes no distance, so it scores 0 before any target is measured.
		    if (position.Equals(sourcePosition))
		    {
		        return 0;
		    }
			var distancesToTarget = ActivityAssessmentTargetPositionProvider.GetTargetPositions(this, context, agentActivity, target, position).Select((targetPosition) =>
			{
				float currentDistance = targetPosition.DistanceTo(sourcePosition);
				float newDistance = targetPosition.DistanceTo(position);
				return new {CurrentDistance = currentDistance, NewDistance = newDistance };
			}).ToList();
			float currentDistanceToTarget = 0f;
			float newDistanceToTarget = 0f;
			switch (Aggregation)
			{
				case AggregationType.Average:
					// Average, like First in the other cases, throws on an empty sequence, so the
					// provider has to yield at least one target.
					currentDistanceToTarget = (float) distancesToTarget.Select(a => a.CurrentDistance).Average();
					newDistanceToTarget = (float) distancesToTarget.Select(a => a.NewDistance).Average();
					break;
				case AggregationType.Max:
					{
						var longestTotalDistance = distancesToTarget.OrderByDescending(a => a.CurrentDistance).First();
						currentDistanceToTarget = longestTotalDistance.CurrentDistance;
						newDistanceToTarget = longestTotalDistance.NewDistance;
						break;
					}
				case AggregationType.Min:
					{
						var shortestTotalDistance = distancesToTarget.OrderBy(a => a.CurrentDistance).First();
						currentDistanceToTarget = shortestTotalDistance.CurrentDistance;
						newDistanceToTarget = shortestTotalDistance.NewDistance;
						break;
					}
			}

			var distanceDelta = Reverse ? newDistanceToTarget - currentDistanceToTarget : currentDistanceToTarget - newDistanceToTarget;

		    bool isInWalkRange = context.IsWithinWalkRange(position);
            float sprintRange = context.GetEffectiveSprintRange();
			// When approaching, the current distance truncated to an int caps the range. With
			// sprint range 8 and current distance 3.7 the range is 3, so a gain of 3 scores 1
			// before the malus.
			float range = Reverse ? sprintRange : Math.Min(sprintRange, (int) currentDistanceToTarget);

            if (range <= 0)
            {
                return 0;
            }

		    // A malus of 0.25 leaves a factor of 0.75; malus values outside 0..1 are clamped
		    // first.
		    float rangeMalus = 1f - MathExtensions.Clamp(isInWalkRange ? InWalkRangeMalus : InSprintRangeMalus, 0f, 1f);

            return Math.Min(1, Math.Max(0, (distanceDelta / range) * rangeMalus));
		}

		#endregion
	}
}
