/*
 * Exposes turn-phase triggers and removed trigger ids for debugging.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
	public interface ITriggerSystemDebugInfo
	{
		IEnumerable<ITrigger> TurnPhaseTriggers { get; }
		/// <summary>
		/// Removed triggers appear only as string ids, not as trigger objects.
		/// </summary>
		IEnumerable<string> RemovedTriggers { get; }
	}
}
