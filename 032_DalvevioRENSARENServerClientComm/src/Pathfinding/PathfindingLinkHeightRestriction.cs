/*
 * Lists the height restrictions that can apply to a pathfinding link.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
	public enum PathfindingLinkHeightRestriction
	{
		None,
		Prone,
		CannotClimbUp,
		CarryingBody
	}
}
