using System;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    /// <summary>
    /// Event pairing an entity with the FovResult of its visible tiles. Both are readonly fields
    /// set once in the constructor, and ToString leaves the tiles out.
    /// </summary>
    public class FieldOfViewChangedEvent : IEvent {
        public readonly Entity Entity;
        public readonly FovResult VisibleTiles;

        public FieldOfViewChangedEvent(Entity entity, FovResult visibleTiles) {
            Entity = entity;
            VisibleTiles = visibleTiles;
        }

        public override string ToString() {
            return String.Format("{0}(entity: {1})", nameof(FieldOfViewChangedEvent), Entity);
        }
    }
}
