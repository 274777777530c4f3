using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger.Event;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components {

	/// <summary>
	/// Runs the given activities when an event of type T is published and the parameter context
	/// accepts it, every TickInterval-th accepted event.
	/// </summary>
	public class EventTriggerComponent<T> : IEventTriggerComponent where T : IEvent {
		[IgnoreInSavegame]
		public int TickInterval { get; set; }

		[IncludeInSavegame] [fsIgnore]
		public int CurrentTickCount { get; set; } = 0;

		/// <summary>
		/// When set, the component is deactivated once one of its activities ran successfully.
		/// </summary>
		[IgnoreInSavegame]
		public bool DeactivateAfterExecution { get; set; }

		[IgnoreInSavegame]
		public Activity[] Activities { get; set; } = new Activity[0];

		/// <summary>
		/// Decides which events apply and fills the trigger parameters from them; by default every
		/// event applies and only the owner is the source.
		/// </summary>
		[IgnoreInSavegame]
		public IEventParameterContext<T> ParameterContext { get; set; } = new DefaultEventParamterContext<T>();

		[UsedImplicitly]
		public EventTriggerComponent() {}

		/// <summary>
		/// The tick count restarts at 0 in the new instance; the activities are copied into a new
		/// array and the parameter context is shared with the template.
		/// </summary>
		public virtual object Instantiate() {
			return new EventTriggerComponent<T> {
				DeactivateAfterExecution = DeactivateAfterExecution,
				TickInterval = TickInterval,
				Activities = Activities != null ? Activities.ToArray() : new Activity[0],
				ParameterContext = ParameterContext
			};
		}

		/// <summary>
		/// Returns true on every TickInterval-th call and restarts the count. An interval of 0 or
		/// 1 fires on every call.
		/// </summary>
		public bool Tick() {
			++CurrentTickCount;
			if ( CurrentTickCount >= TickInterval ) {
				CurrentTickCount = 0;
				return true;
			}
			return false;
		}
	}
}
