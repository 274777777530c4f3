using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
	/// <summary>
	/// Decides whether the search may follow a link from one cell to the next.
	/// </summary>
	public interface ILinkValidCondition : ICondition<IRuntimeGridLink>
	{
	}
}
