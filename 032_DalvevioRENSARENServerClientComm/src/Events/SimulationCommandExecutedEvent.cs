using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    /// <summary>
    /// Raised after a simulation command has run for the given entity.
    /// </summary>
    public class SimulationCommandExecutedEvent : IEvent {
        /// <summary>
        /// Gets the entity the command was assigned to
        /// </summary>
        public Entity Entity;

        public override string ToString() {
            return string.Format("{0}(entity: {1})", nameof(SimulationCommandExecutedEvent), this.Entity);
        }
    }
}
