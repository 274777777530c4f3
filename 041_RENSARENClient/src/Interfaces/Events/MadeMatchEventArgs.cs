using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;

namespace RENSAREN.Client.Interfaces.Events
{
    /// <summary>
    /// Obsolete makes every use of this class raise a compiler warning.
    /// </summary>
    [System.Obsolete("to be removed when TnT MatchMacking is integrated into game")]
    public class MadeMatchEventArgs : System.EventArgs
    {
        /// <summary>
        /// Result of matching
        /// </summary>
        public MatchConfiguration Result { get; private set; }

        /// <summary>
        /// Crate instance of MadeMatchEventArgs
        /// </summary>
        public MadeMatchEventArgs(MatchConfiguration result)
        {
            // Result is set only here, so listeners can read it but never replace it; null is
            // kept.
            Result = result;
        }
    }
}
