using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions
{
    /// <summary>
    /// Bounds are fractions of the status value's maximum. It has no ProtoInclude on
    /// StateDefinition.
    /// </summary>
    [ProtoContract]
    public class RelativeRangedStateDefinition : ARangedStateDefinition
    {
        private const float EPSILON = 0.001f;

        [ProtoMember(1)]
        public float From { get; set; }

        [ProtoMember(2)]
        public float To { get; set; }

        public override string ToString()
        {
            return string.Format("{0}(id: {1}, name: \"{2}\", from: {3}, to: {4})",
                                 "RelativeRangedStateDefinition",
                                 GameLogicIDs.GetShortPropertyName(Id),
                                 Name,
                                 From, To);
        }

        public override bool IsInRange(StatusValue statusValue)
        {
            // Both bounds shifted down by EPSILON against float error. Max 50, From 0.2, To 0.4 gives the range
            // [9.999, 19.999), so the value 20 counts only in the next band. A band reaching the maximum keeps it.
            var valueFrom = statusValue.MaxValue * From - EPSILON;
            var valueTo = To >= 1f ? statusValue.MaxValue * To + EPSILON : statusValue.MaxValue * To - EPSILON;
            return statusValue.Value >= valueFrom && statusValue.Value < valueTo;
        }
    }
}
