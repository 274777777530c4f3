/*
 * Serializable record pairing a status value id with a threshold and a comparison mode. The
 * constructor makes GreaterOrEqual the comparison for any instance whose data does not set
 * another.
 */
#region

using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using ProtoBuf;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization {
    [ProtoContract]
    public class GameworldStatusValueVictoryCondition {
        public GameworldStatusValueVictoryCondition() {
            Comparer = StatusValueThresholdComparison.GreaterOrEqual;
        }

        [ProtoMember(1)]
        public int StatusValueId { get; set; }

        [ProtoMember(2)]
        public int Threshold { get; set; }

        [ProtoMember(3)]
        public StatusValueThresholdComparison Comparer { get; set; }
    }
}
