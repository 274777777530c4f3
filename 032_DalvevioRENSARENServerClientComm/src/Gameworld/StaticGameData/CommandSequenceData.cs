/*
 * Indexes expected command sequences by Id for constant-time lookup.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public class CommandSequenceData : ICommandSequenceData
    {
        readonly Dictionary<int, ExpectedCommandSequence> mCommandSequences;

        public CommandSequenceData(IEnumerable<ExpectedCommandSequence> commandSequences)
        {
            // ToDictionary throws ArgumentException if two sequences share an Id.
            mCommandSequences = commandSequences.ToDictionary(c => c.Id);
        }

        public bool TryGet(int id, out ExpectedCommandSequence sequence)
        {
            // Returns false and a default sequence for unknown ids.
            return mCommandSequences.TryGetValue(id, out sequence);
        }
    }
}
