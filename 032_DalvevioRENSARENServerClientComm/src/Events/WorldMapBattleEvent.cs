/*
 * Event carrying a WorldMapBattle through a settable property.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Simulation;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    public class WorldMapBattleEvent : IEvent {
        public WorldMapBattle Battle { get; set; }
    }
}
