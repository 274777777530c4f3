/*
 * Relationship condition that always passes: IsFulfilledBy is overridden to return true, so even
 * entities without a TeamComponent pass and no relationship lookup happens.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
	public class IsTrueRelationshipCondition : ATargetRelationshipCondition
	{
		[UsedImplicitly]
		public IsTrueRelationshipCondition()
		{
		}

		protected override bool VerifyRelationship(Relationship relationship)
		{
			return true;
		}
		
		public override bool IsFulfilledBy(EntityCalculationParameters context)
		{
			return true;
		}
	}
}
