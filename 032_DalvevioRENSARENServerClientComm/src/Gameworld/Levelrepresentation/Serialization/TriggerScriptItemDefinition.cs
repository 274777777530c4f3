/*
 * Serializable trigger script item. It holds a status value condition, an optional polymorphic
 * script condition, a TriggeredBy setting, and the activity groups it fires. It also carries the
 * standard trigger flags and placement. The constructor sets defaults for every flag and the
 * placement, but not for Id.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.ScriptConditions;
using FullSerializer;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    [ProtoContract]
    public class TriggerScriptItemDefinition : ITriggerScriptItemDefinition, ITriggerDefinition
    {
        /// <summary>
        /// Id gets no default here, so it stays null unless the data supplies it.
        /// </summary>
        public TriggerScriptItemDefinition()
        {
            SuspendedOnStart = false;
            OneShotTrigger = true;
            SuspendOnReactivate = false;
            Position = new IntVector2D(0, 0);
            Orientation = new SerializableVector3(0.0f, 0.0f, 0.0f);
        }

        [ProtoMember(1)] public StatusValueTriggerCondition Condition { get; set; }
        /// <summary>
        /// Starts empty, so an item built without data fires no activity groups.
        /// </summary>
        [ProtoMember(7)] public TriggerActivityGroupDefinition[] Items { get; set; } = new TriggerActivityGroupDefinition[0];
        [ProtoMember(2)] public string Id { get; set; }
        [ProtoMember(3)] public bool SuspendedOnStart { get; set; }
        /// <summary>
        /// The default is true and protobuf-net skips a false bool unless IsRequired is set.
        /// Forcing the write keeps a stored false from reading back as true.
        /// </summary>
        [ProtoMember(4, IsRequired = true)] public bool OneShotTrigger { get; set; }
        [ProtoMember(5)] public bool SuspendOnReactivate { get; set; }
        [ProtoMember(6)] public SerializableIntVector2 Position { get; set; }
        [ProtoMember(8)] public TriggerScriptItemTriggerCondition TriggeredBy { get; set; }
        /// <summary>
        /// Declared as the abstract base; the ProtoInclude tags on that base tell protobuf-net
        /// which subclass to create.
        /// </summary>
        [ProtoMember(9)] public AScriptConditionDefinition ScriptCondition { get; set; }
        [ProtoMember(10)] public SerializableVector3 Orientation { get; set; }
    }
}
