using System;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased
{
    /// <summary>
    /// This interface is used to process agent turn changes.
    /// Despite it's name it also takes care for managing the turn slot system.
    /// </summary>
    public interface IAgentTurnEvaluator
    {   
        /// <summary>
        /// Retrieves the current slot whose turn it is.
        /// </summary>
        ITurnSlot CurrentSlot { get; }

        /// <summary>
        /// This method spawns the given agent and makes it available for the turn system and command processing. It's spawning position will be defined by the iterative turn processing.
        /// </summary>
        /// <param name="agent">The agent to spawn</param>
        void SpawnAgent(Agent agent);

        /// <summary>
        /// This method spawns the given agent on a defined slot. Doing this will break the order of turns which was rolled in the beginning of the match.
        /// </summary>
        /// <param name="agent">The agent to spawn</param>
        /// <param name="slotIndex">The turn slot to spawn at.</param>
        void SpawnAgent(Agent agent, int slotIndex);

        /// <summary>
        /// This method ignores whether the current slot holds an agent and proceeds with the next slot in order.
        /// </summary>
        void ProceedToNextSlot();

        /// <summary>
        /// Despawns the agent of the current slot. In this case no next slot will be activated
        /// </summary>
        /// <param name="agent">The agent to despawn.</param>
        void DespawnAgent(Agent agent);

        /// <summary>
        /// Decreases the number of remaining command of the active slot. If no more command are left the slot will be instructed to advance to its next slot and individual.
        /// </summary>
        void NextCommand();

        /// <summary>
        /// A turn has changed.
        /// </summary>
        event EventHandler<TurnChangedEventArgs> OnTurnChanged;
        
        /// <summary>
        /// Provides information about the slot assignments
        /// </summary>
        SlotAssignmentInfo SlotAssignmentInfo { get; }
    }
}
