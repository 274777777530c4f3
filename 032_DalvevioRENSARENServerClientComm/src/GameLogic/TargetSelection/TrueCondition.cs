/*
 * Condition that always passes: IsFulfilledBy returns true without any team lookup, and
 * VerifyRelationship also returns true. SelfSelection uses it as its default
 * TargetSelectionCondition.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
	public class TrueCondition : ATargetRelationshipCondition
	{
		public TrueCondition()
		{
		}

		public override bool IsFulfilledBy(EntityCalculationParameters context)
		{
			return true;
		}

		protected override bool VerifyRelationship(Relationship relationship)
		{
			return true;
		}
	}
}
