using System.Linq;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased
{
    /// <summary>
    /// This interface extends ITurnSlot by methods to manage the queue of assigned agents.
    /// </summary>
    public interface IManagedTurnSlot:ITurnSlot
    {
        /// <summary>
        /// Attaches an agent to the slot.
        /// </summary>
        /// <param name="agent">The agent that enters the slot.</param>
        void AssignAgent(Agent agent);

        /// <summary>
        /// Removes an agent from the slot.
        /// </summary>
        /// <param name="agent">The agent to remove.</param>
        void RemoveAgent(Agent agent);

        /// <summary>
        /// Decrements the number of command that the active agent of this slot has left for this turn by one.
        /// </summary>
        void NextCommand();
    }
}
