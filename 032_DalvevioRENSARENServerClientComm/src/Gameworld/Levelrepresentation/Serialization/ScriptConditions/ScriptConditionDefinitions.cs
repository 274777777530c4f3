/*
 * Defines the condition types a trigger script item can hold. An abstract base with ProtoInclude
 * tags 300 and 301 lets protobuf-net write and read either subclass through a base-typed member.
 * One subclass carries no data; the other holds status value conditions and how to combine them.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using FullSerializer;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.ScriptConditions
{
    [ProtoContract]
    [ProtoInclude(300, typeof(AllHostilesDeadOrPacifiedConditionDefinition))]
    [ProtoInclude(301, typeof(StatusValueScriptConditionDefinition))]
    public abstract class AScriptConditionDefinition
    {}

    [ProtoContract]
    public class AllHostilesDeadOrPacifiedConditionDefinition : AScriptConditionDefinition
    {}

    [ProtoContract]
    public class StatusValueScriptConditionDefinition : AScriptConditionDefinition
    {
        [ProtoMember(1)] public CombinationFunction Combination;
        [ProtoMember(2)] public StatusValueTriggerCondition[] StatusValueConditions;

        /// <summary>
        /// And is 0 and Or is 1 because no values are given; protobuf-net writes enums by number,
        /// so reordering these changes what stored data means.
        /// </summary>
        public enum CombinationFunction
        {
            And,
            Or
        }
    }

}
