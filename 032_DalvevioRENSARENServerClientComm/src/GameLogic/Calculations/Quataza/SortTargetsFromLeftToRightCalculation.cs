/*
 * Reorders the activity's targets by their signed distance from the line running from the source's
 * grid position through the target position. The target workspaces are cleared, then refilled in
 * ascending distance order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using Math = System.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SortTargetsFromLeftToRightCalculation : ASourceCalculation
	{
		[UsedImplicitly]
		public SortTargetsFromLeftToRightCalculation()
		{
		}

		public override void ApplyTo( ActivityParameters activityParameters )
		{

			var targets = activityParameters.TargetWorkspaces.GetTargets().ToList();
			// Targets are copied to a list first because the workspaces are emptied before the
			// distances are computed.
			activityParameters.TargetWorkspaces.Clear();

			var targetPoint = activityParameters.TargetPosition.ToVector2D();
			var baseLinePoint1 = activityParameters.Source.GetAgentGridPosition().ToVector2D();

			var targetDistances = new Dictionary<Entity, float>();
			foreach ( var target in targets )
			{
				var targetPoint2 = target.GetAgentGridPosition().ToVector2D();
				// This is the signed point-to-line distance. For a source at (0,0), a target point
				// at (0,4) and a target at (2,1), the numerator is 4*2 - 0*1 + 0 - 0 = 8 and the
				// denominator is 4, giving 2. A target at (-2,1) gives -2 and is re-added first.
				var distance = (double)((targetPoint.Y - baseLinePoint1.Y) * targetPoint2.X - (targetPoint.X - baseLinePoint1.X) * targetPoint2.Y + targetPoint.X * baseLinePoint1.Y - targetPoint.Y * baseLinePoint1.X) / Math.Sqrt(Math.Pow(targetPoint.Y - baseLinePoint1.Y, 2) + Math.Pow(targetPoint.X - baseLinePoint1.X, 2));
				// Dictionary.Add throws on a repeated key, so each target entity must appear only
				// once.
				targetDistances.Add( target, ( float )distance );
			}

			foreach ( var sortedTarget in targetDistances.OrderBy( kvp => kvp.Value ) )
			{
				activityParameters.TargetWorkspaces.AddTarget( sortedTarget.Key );
			}
		}
	}
}
