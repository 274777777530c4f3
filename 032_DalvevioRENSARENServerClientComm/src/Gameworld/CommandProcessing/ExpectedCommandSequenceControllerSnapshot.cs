/*
 * Data holder for a remaining-command count and a list of integer command sequences, empty by
 * default.
 */
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing
{
    public class ExpectedCommandSequenceControllerSnapshot
    {
        public int RemainingCommands { get; set; }

        public List<int> CommandSequences { get; set; } = new List<int>();
    }
}
