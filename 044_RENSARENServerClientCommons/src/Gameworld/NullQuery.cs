/*
 * Agent property query that reports no blocked grid cells for any agent and returns a new empty
 * set on each call.
 */
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Gameworld
{
	public class NullQuery : IAgentPropertyQuery
	{
		public ICellPositionSet GetBlockedGridPositions(int agentId)
		{
			return new CellPositionSet(new IntVector2D[0]);
		}
	}
}
