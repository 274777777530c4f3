/*
 * Relationship condition that passes when the relationship's Id differs from IgnoreRelationship's
 * Id, comparing ids rather than objects; entities without a team still fail.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
	public class IsNotIgnoredTargetRelationshipCondition : ATargetRelationshipCondition
	{
		[UsedImplicitly]
		public IsNotIgnoredTargetRelationshipCondition()
		{
		}
		
		protected override bool VerifyRelationship(Relationship relationship)
		{
			return !(relationship.Id == Relationship.IgnoreRelationship.Id);
		}
	}
}
