/*
 * State definition covering a fixed, absolute band of status values, From inclusive and To
 * exclusive, sent over protobuf-net with its bounds as fields 1 and 2.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions
{
    [ProtoContract]
    public class RangedStateDefinition : ARangedStateDefinition
    {
        [UsedImplicitly]
        public RangedStateDefinition()
        {
        }

        [ProtoMember(1)]
        public float From { get; set; }

        [ProtoMember(2)]
        public float To { get; set; }

        /// <summary>
        /// Prints the short property name for Id, falling back to whatever GetShortPropertyName
        /// returns, followed by the name and both bounds.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}(id: {1}, name: \"{2}\", from: {3}, to: {4})",
                                 "RangedStateDefinition",
                                 GameLogicIDs.GetShortPropertyName(Id),
                                 Name,
                                 From, To);
        }

        /// <summary>
        /// Half-open check on the raw value: with From 10 and To 20, a value of 10 is inside and 20
        /// is not, so adjacent bands sharing a bound never both match.
        /// </summary>
        public override bool IsInRange(StatusValue statusValue)
        {
            return statusValue.Value >= From && statusValue.Value < To;
        }
    }
}
