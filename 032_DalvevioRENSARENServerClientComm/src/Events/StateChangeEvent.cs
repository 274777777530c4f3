using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    /// <summary>
    /// Raised when a StateComponent switches between state definitions. Both the old and the new
    /// state are kept.
    /// </summary>
    public class StateChangeEvent : IEvent {
        /// <summary>
        /// Gets the component being the cause for the event.
        /// </summary>
        public StateComponent Component;

        /// <summary>
        /// Gets the entity that this components is mounted to
        /// to.
        /// </summary>
        public Entity Entity;

        /// <summary>
        /// Gets the new state.
        /// </summary>
        public IStateDefinition NewState;

        /// <summary>
        /// Gets the old state.
        /// </summary>
        public IStateDefinition OldState;

        /// <summary>
        /// Gets a list of all states that were toggle by a state definition that inherits from another
        /// </summary>
        public StateChanges StateChanges;

        /// <summary>
        /// Parameterless constructor kept for creation through reflection or serialization.
        /// </summary>
        [UsedImplicitly]
        public StateChangeEvent() {}

        public override string ToString() {
            // Component must not be null here, because GetType is called on it.
            return string.Format(nameof(StateChangeEvent) + "(entity: {0}, component: {1}, from: {2}, to: {3})", Entity, Component.GetType().Name, OldState, NewState);
        }
    }
}
