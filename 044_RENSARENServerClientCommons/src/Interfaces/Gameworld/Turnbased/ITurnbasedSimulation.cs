using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased
{
    /// <summary>
    /// This interface is the central service to execute the gameworld turn based logic.
    /// </summary>
    public interface ITurnbasedSimulation
    {
        /// <summary>
        /// Set-only hook for the presentation system that receives the simulation's output.
        /// </summary>
        IGameworldPresentationSystem GameworldPresentationSystem { set; }

        /// <summary>
        /// Starts the turn based sumulation.
        /// </summary>
        void Start();

        /// <summary>
        /// Executes a list of commands.
        /// </summary>
        /// <param name="agentCommands">The list of commands to execute. </param>
        void Execute(IEnumerable<ICommand> agentCommands);

        /// <summary>
        /// Stops the active turn and initiates a player change.
        /// </summary>
        void EndTurn();

        /// <summary>
        /// Spawns an agent at the current slot.
        /// This will instantly make the agent addressable in the simulation.
        /// Note, this might not break the original turn order as the implicit criteria that a slot without an agent is instantly skipped can be fullfilled anytime.
        /// </summary>
        void AddAgent(Agent agent);

        /// <summary>
        /// Spawns an agent at the specified turn slot if possible.
        /// This will break the original turn order or miss the allocation of a turn slot all together.
        /// </summary>
        void AddAgent(Agent agent, int slotIndex);

        /// <summary>
        /// Immediately deactivates an agent using turn system infrastructure.
        /// It removes the agent from its slot and uses its backup method to advance if possible.
        /// This doesn't guarantee the agent to be removed from the simulation as the entity system itself remains the one main contact point to handle entities.
        /// </summary>
        void RemoveAgent(Agent agent);

        /// <summary>
        /// Helper to lock ui on activate skill
        /// </summary>
        void Stop();

        /// <summary>
        /// Returns whether the player is currently allowed to execute actions.
        /// </summary>
        bool IsCurrentPlayer(ulong playerId);

        /// <summary>
        /// Returns the current slot whose turn it is.
        /// </summary>
        ITurnSlot CurrentSlot { get; }
    }
}
