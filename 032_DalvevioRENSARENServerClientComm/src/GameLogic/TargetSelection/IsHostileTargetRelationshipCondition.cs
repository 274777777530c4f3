/*
 * Relationship condition that passes when the relationship between the source's and target's teams
 * is flagged hostile; entities without a team fail.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
	public class IsHostileTargetRelationshipCondition : ATargetRelationshipCondition
	{
		[UsedImplicitly]
		public IsHostileTargetRelationshipCondition()
		{
		}

		protected override bool VerifyRelationship(Relationship relationship)
		{
			return relationship.Hostile;
		}
	}
}
