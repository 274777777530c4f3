/*
 * Relationship condition that passes for any team relationship whose Friendly flag is false;
 * entities without a team still fail, because the base check runs first.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
	public class IsNotFriendlyTargetRelationshipCondition : ATargetRelationshipCondition
	{
		[UsedImplicitly]
		public IsNotFriendlyTargetRelationshipCondition()
		{
		}

		protected override bool VerifyRelationship(Relationship relationship)
		{
			return !relationship.Friendly;
		}
	}
}
