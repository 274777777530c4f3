/*
 * Scores an on-grid position by its closeness to the nearest map edge, 1 on the border and falling
 * toward the centre. Positions off the grid score 0.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;
using System;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
	public class TowardsMapBorderActivityAssessment : AnActivityAssessment
	{
		#region Overrides of AnAbsoluteActivityAssessment

		protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
		{
		    IRuntimeGrid runtimeGrid = context.Gameworld.RuntimeGrid;
		    if (!runtimeGrid.IsPositionOnGrid(position))
		    {
		        return 0f;
		    }

		    var mapCenter = runtimeGrid.Dimensions / 2;
            // This is the distance to the nearer vertical edge, and the smaller of the x and y
            // distances decides the score.
            int xDistToCenter = Math.Min(runtimeGrid.Dimensions.X - 1 - position.X, position.X);
		    int yDistToCenter = Math.Min(runtimeGrid.Dimensions.Y - 1 - position.Y, position.Y);

		    float distToCenter = 0f;
            if (xDistToCenter < yDistToCenter)
		    {
		        // On a 10-wide grid mapCenter.X is 5, so x 0 scores 1 and x 4 scores 1 - 4/4.5,
		        // about 0.11. On an 11-wide grid the centre cell gives 1 - 5/4.5, slightly below
		        // 0.
		        distToCenter = xDistToCenter / (mapCenter.X - 0.5f);
		    }
            else
		    {
                distToCenter = yDistToCenter / (mapCenter.Y - 0.5f);
            }

            return 1f - distToCenter;
		}

		#endregion
	}
}
