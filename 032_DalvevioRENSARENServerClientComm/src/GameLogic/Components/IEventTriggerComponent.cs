using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components {

	/// <summary>
	/// Lets the trigger system find the event trigger components of an entity whatever event
	/// they listen for; the event type comes from the closed EventTriggerComponent&lt;T&gt;.
	/// </summary>
	public interface IEventTriggerComponent : IInstantiableComponent {
	}
}
