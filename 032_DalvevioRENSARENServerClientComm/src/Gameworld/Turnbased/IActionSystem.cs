/*
 * Consumes and checks an entity's actions, and listens for events and turn phases.
 */
using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
	public interface IActionSystem : IEventSystemInterest, ITurnPhaseListener
	{
		/// <summary>
		/// Each consuming call returns the StatusValueModification entries for the change, so the
		/// caller can pass them on.
		/// </summary>
		List<StatusValueModification> ConsumeAllActions(Entity entity);
		List<StatusValueModification> ConsumeActions(Entity entity, NeededActions neededActions);

		/// <summary>
		/// Checks the same NeededActions that ConsumeActions takes, so a caller can test
		/// availability before consuming.
		/// </summary>
		bool IsActionAvailable(Entity entity, NeededActions neededActions);
	}
}
