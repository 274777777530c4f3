/*
 * Entity condition that passes when the target stands in, or next to, a cell the source can reach
 * within its sprint range. The range comes from the game world's reachable-range calculator, using
 * the configured locomotion Parameters.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class EntityAdjacentCellsInSprintRangeCondition : AnEntityCondition
	{
		public ILocomotionParameters Parameters { get; set; }

		[UsedImplicitly]
		public EntityAdjacentCellsInSprintRangeCondition()
			: base()
		{

		}

		public override bool IsFulfilledBy(EntityCalculationParameters context)
		{
			var result = context.GameworldInstance.ReachableRangesCalculator.GetReachableRanges(context.Source, Parameters);
			var reach = result.SprintRange.ReachableCells;
			var pos = context.Target.GetComponent<IPositionComponent>().GridPosition;

			// The target's own cell is checked first; otherwise a single adjacent position in the
			// sprint set is enough.
			if (reach.Contains(pos))
				return true;

			foreach (var p in pos.CreateAdjacentPositions())
			{
				if (reach.Contains(p))
					return true;
			}
			return false;
		}
	}
}
