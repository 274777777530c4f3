/*
 * Source condition that fails when the workspace's movement path equals PathResult.Invalid.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class FindsValidPathCondition : ASourceCondition
	{
		public FindsValidPathCondition()
			: base()
		{
		}

		public override bool IsFulfilledBy(ActivityParameters context)
		{
			// Before returning false it records a translated detail on the parameters, which
			// explains the failed condition.
			if (context.SourceWorkspace.MovementPath == PathResult.Invalid)
			{
				var conditionFailedText = LocalizationManager.Translate("FailedConditions.HasMovementPathCondition");
                context.AddFailedConditionDetail(conditionFailedText);
				return false;
			}
			return true;
		}
	}
}
