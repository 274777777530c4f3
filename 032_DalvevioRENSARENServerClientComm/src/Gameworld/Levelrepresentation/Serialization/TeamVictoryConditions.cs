/*
 * Serializable per-team victory rules: win when all opponents are eliminated, win when all player
 * characters are eliminated, or win on any of a list of status value conditions.
 */
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    [ProtoContract]
    public class TeamVictoryConditions
    {
        [ProtoMember(1)] public int TeamId { get; set; }
        [ProtoMember(2)] public bool WinsWhenAllOpponentsAreEliminated { get; set; }
        /// <summary>
        /// Starts empty, so a team with no status conditions has nothing to check.
        /// </summary>
        [ProtoMember(3)] public GameworldStatusValueVictoryCondition[] GameworldStatusValueVictoryConditions { get; set; } =
            new GameworldStatusValueVictoryCondition[0];
        [ProtoMember(4)] public bool WinsWhenAllPlayerCharactersAreEliminated { get; set; }
    }
}
