/*
 * Exposes the active agent id read-only; null means there is none.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
	public interface IReadonlyCommandProcessor
	{
		int? ActiveAgentId { get; }
	}
}
