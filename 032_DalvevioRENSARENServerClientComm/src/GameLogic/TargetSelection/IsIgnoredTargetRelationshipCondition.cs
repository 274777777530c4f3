/*
 * Relationship condition that passes only when the team relationship equals
 * Relationship.IgnoreRelationship, compared with ==; entities without a team fail.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
	public class IsIgnoredTargetRelationshipCondition : ATargetRelationshipCondition
	{
		[UsedImplicitly]
		public IsIgnoredTargetRelationshipCondition()
		{
		}

		protected override bool VerifyRelationship(Relationship relationship)
		{
			return relationship == Relationship.IgnoreRelationship;
		}
	}
}
