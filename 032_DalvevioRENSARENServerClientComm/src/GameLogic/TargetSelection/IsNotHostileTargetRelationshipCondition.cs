/*
 * Relationship condition that passes for any team relationship not flagged hostile; entities
 * without a team still fail, because the base check runs first.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
	public class IsNotHostileTargetRelationshipCondition : ATargetRelationshipCondition
	{
		[UsedImplicitly]
		public IsNotHostileTargetRelationshipCondition()
		{
		}

		protected override bool VerifyRelationship(Relationship relationship)
		{
			return !relationship.Hostile;
		}
	}
}
