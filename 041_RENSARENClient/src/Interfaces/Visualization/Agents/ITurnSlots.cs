using System;
using System.Collections.Generic;

namespace RENSAREN.Client.Interfaces.Visualization.Agents
{
    /// <summary>
    /// This interface is used by the visualization to inquire
    /// about information regarding all the turns, including all 
    /// pause states of the whole match.
    /// </summary>
    public interface ITurnSlots {
        int Count { get; }
        /// <summary>
        /// Indexed from the start of the match and also holds pause slots, so Count exceeds the
        /// number of turns played.
        /// </summary>
        ITurnSlot this[int index]{ get; }
        /// <summary>
        /// OnTurnChanged is raised when CurrentSlot moves.
        /// </summary>
        ITurnSlot CurrentSlot { get; }
        IEnumerable<ITurnSlot> NextSlots { get; }

        event EventHandler OnTurnChanged;
    }
}
