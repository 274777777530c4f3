/*
 * Entity condition that tests whether the source can drop down onto a target cell. The cell must
 * be on the grid and linked to the source's cell. It must not be blocked for line of sight at the
 * source's height, and it may be at most one unit higher. An optional adjacency limit can also
 * apply.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class BodyDropDownLocationCondition : AnEntityCondition
	{
        public bool Adjacent { get; set; }
        /// <summary>
        /// Defaults to true, so OriginalTargetPosition is used unless this is set otherwise.
        /// </summary>
        public bool UseOriginalTargetPosition { get; set; } = true;

		[UsedImplicitly]
		public BodyDropDownLocationCondition()
			: base()
		{
		}

		public override bool IsFulfilledBy(EntityCalculationParameters context)
		{
			var source = context.Source;
			
			// A position already modified in the source workspace takes precedence over the
			// agent's current grid position.
			var originPosition =  context.SourceWorkspace.ModifiedSourcePosition 
								?? source.GetAgentGridPosition();
			
			var dropDownPosition = UseOriginalTargetPosition 
								 ? context.OriginalTargetPosition 
								 : context.TargetPosition;

			var gameworldInstance = context.GameworldInstance;
			var runtimeGrid = gameworldInstance.RuntimeGrid;
			if (!runtimeGrid.IsPositionOnGrid(dropDownPosition))
				return false;

			var distanceToDestination = dropDownPosition.DistanceTo(originPosition);

			// With Adjacent set, a distance of 1 passes and a distance of 2 fails, since the 1.5
			// limit lies between them.
			if (Adjacent && (distanceToDestination > 1.5f))
				return false;

			var currentRuntimeCell = runtimeGrid[originPosition];
			var runtimeCell = runtimeGrid[dropDownPosition];
			var link = currentRuntimeCell.Links.GetByCellId(runtimeCell.Id);
			if (link == null)
				return false;

			// Line of sight along the link is evaluated at the source cell's height plus the
			// entity's own height at its root.
			var entityHeight = currentRuntimeCell.Height + source.GetEntityHeightAtRoot();
			if (link.LineOfSightHeightData.Evaluate(entityHeight, CellLoSBlockingType.IsNotBlocking) == CellLoSBlockingType.IsBlocking)
				return false;

			// Rounding to two decimals means a rise of 1.004 becomes 1.00 and passes, while 1.006
			// becomes 1.01 and fails. Any cell lower than the source passes this check.
			var heightDiff = Math.Round(runtimeCell.Height - currentRuntimeCell.Height, 2);
			if (heightDiff > 1d)
				return false;

			return true;
		}
	}
}
