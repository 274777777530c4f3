/*
 * Event holding a WorldMapBattle and a player entity, both as settable properties with no
 * defaults.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Simulation;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    public class WorldMapPostBattleEvent : IEvent {
        public WorldMapBattle WorldMapBattle { get; set; }

        public Entity PlayerEntity { get; set; }
    }
}
