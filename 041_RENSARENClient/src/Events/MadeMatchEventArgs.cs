/*
 * Event arguments that carry a finished match configuration, set once in the constructor and
 * read-only afterwards.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Matchmaking;

namespace RENSAREN.Client.Events
{
    public class MadeMatchEventArgs : EventArgs
    {
        public MatchConfiguration Result { get; private set; }

        public MadeMatchEventArgs(MatchConfiguration result)
        {
            Result = result;
        }
    }
}
