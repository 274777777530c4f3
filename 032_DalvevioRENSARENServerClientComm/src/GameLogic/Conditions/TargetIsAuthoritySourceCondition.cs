/*
 * Passes when at least one target workspace belongs to an entity that is an authority. With no
 * target workspaces it fails.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class TargetIsAuthoritySourceCondition
		: ASourceCondition
	{
		public TargetIsAuthoritySourceCondition()
			: base()
		{
		}

		public override bool IsFulfilledBy(ActivityParameters context)
		{
			return context.TargetWorkspaces.Any(p => p.Key.IsAuthority());
		}
	}
}
