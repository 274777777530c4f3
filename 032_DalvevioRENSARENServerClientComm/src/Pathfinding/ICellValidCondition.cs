using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
	/// <summary>
	/// Decides whether the search may step onto a cell.
	/// </summary>
	public interface ICellValidCondition : ICondition<IRuntimeGridCell>
	{
	}
}
