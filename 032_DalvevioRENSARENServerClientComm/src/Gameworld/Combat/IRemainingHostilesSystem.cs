using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat
{
    /// <summary>
    /// Keeps track of the hostile entities that remain in a battle.
    /// </summary>
    public interface IRemainingHostilesSystem : IEventListener<BattleReadyForTurnEvent>, IEventListener<EntitySpawnedEvent>, IEventListener<StateChangeEvent>, IEventListener<EntityDespawnedEvent>
    {
    }
}
