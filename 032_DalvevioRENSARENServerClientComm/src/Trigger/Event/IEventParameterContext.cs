/*
 * Fills trigger parameters from one event type and checks whether an event is valid for a trigger.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger.Event
{
	/// <summary>
	/// The T : IEvent constraint ties the event data and EventTriggerComponent&lt;T&gt; to the same
	/// event type.
	/// </summary>
	public interface IEventParameterContext<T> where T : IEvent
	{
		/// <summary>
		/// Writes into the builder it is given, using the event, the owning entity and the
		/// gameworld.
		/// </summary>
		void FillParameters(EventTriggerParametersBuilder builder, T eventData, Entity owningEntity, IGameworldInstance gameworldInstance);
		/// <summary>
		/// Checks the event data against the trigger component before any parameters are used.
		/// </summary>
		bool IsValid(T eventData, EventTriggerComponent<T> triggerComponent);
	}
}
