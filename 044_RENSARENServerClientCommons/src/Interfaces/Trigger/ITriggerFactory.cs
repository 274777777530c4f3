using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Trigger
{
    /// <summary>
    /// A trigger factory can create all kinds of triggers.
    /// </summary>
    public interface ITriggerFactory
    {
        /// <summary>
        /// Creates a despawn trigger for a certain agent.
        /// </summary>
        /// <param name="triggerEvent">The move event.</param>
        /// <param name="agent">The agent.</param>
        /// <param name="triggerScope">The trigger scope.</param>
        /// <returns></returns>
        ITrigger CreateDespawnTrigger(ITriggerEvent triggerEvent, Gameworld.Agent agent, ITriggerScope triggerScope);

        /// <summary>
        /// Creates a tile trigger.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="tileEffect">The tile effect.</param>
        ITrigger CreateTileTrigger(IntVector2D position, Gameworld.TileEffect tileEffect);

        /// <summary>
        /// Creates the core spawn trigger.
        /// </summary>
        /// <param name="triggerEvent">The trigger event.</param>
        /// <param name="playerID">The player ID.</param>
        /// <param name="spawnInfo">The spawn info.</param>
        /// <param name="spawnModifiers">The spawn modifiers.</param>
        ITrigger CreateCoreSpawnTrigger(ITriggerEvent triggerEvent, ulong playerID, SpawnInfo spawnInfo,
            IEnumerable<IAgentSpawnModifier> spawnModifiers);

        /// <summary>
        /// Creates the tile effect spawn trigger.
        /// </summary>
        /// <param name="triggerEvent">The trigger event.</param>
        /// <param name="position">The position.</param>
        /// <param name="tileEffect">The tile effect.</param>
        /// <returns></returns>
        ITrigger CreateTileEffectSpawnTrigger(ITriggerEvent triggerEvent, IntVector2D position,
            Gameworld.TileEffect tileEffect);

        /// <summary>
        /// Creates the start turn trigger.
        /// </summary>
        /// <param name="agent">The agent.</param>
        /// <returns></returns>
        ITrigger CreateStartTurnTrigger(Gameworld.Agent agent);

        /// <summary>
        /// Creates the agent died,distribute aether trigger.
        /// </summary>
        /// <param name="agent">The agent.</param>
        /// <returns>ITrigger</returns>
        ITrigger CreateAgentDiedDistributeAetherTrigger(Gameworld.Agent agent);

        /// <summary>
        /// Creates the spawn trigger.
        /// </summary>
        /// <param name="triggerEvent">The trigger event.</param>
        /// <param name="playerID">The player ID.</param>
        /// <param name="spawnInfo">The spawn info.</param>
        /// <param name="spawnModifiers">The spawn modifiers.</param>
        /// <param name="turnSlotContext">The turn slot context.</param>
        ITrigger CreateCharacterSpawnTrigger(ITriggerEvent triggerEvent, ulong playerID, SpawnInfo spawnInfo,
            IEnumerable<IAgentSpawnModifier> spawnModifiers, ITurnSlotContext turnSlotContext, int turnSlotIndex);

        /// <summary>
        /// Start turn trigger for a ship, kept apart from the one for agents.
        /// </summary>
        ITrigger CreateShipStartTurnTrigger(Gameworld.Agent agent);
    }
}
