/*
 * Team with an id and an AI-controlled flag, plus integer ids it lists as allies, enemies, neutral
 * or ignored.
 */
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    public interface ITeamDefinition
    {
        IEnumerable<int> Allies { get; }

        IEnumerable<int> Enemies { get; }

        IEnumerable<int> Neutral { get; }

        IEnumerable<int> Ignored { get; }

        bool AIControlled { get; }

        int ID { get; }
    }
}
