/*
 * Serializable settings for a spawn manager: its spawn groups, death activities, trigger flags,
 * placement, team, turn phase and tags. protobuf-net reads and writes it by member tags.
 * FullSerializer skips the interface views, which return the same arrays as the tagged properties.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using FullSerializer;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable AutoPropertyCanBeMadeGetOnly.Global
// ReSharper disable UnassignedGetOnlyAutoProperty

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    [ProtoContract]
    public class SpawnmanagerDefinition : ISpawnmanagerDefinition, ITriggerDefinition
    {
        /// <summary>
        /// Arrays start empty, so a definition built without data can be iterated without null
        /// checks.
        /// </summary>
        [ProtoMember(10)] public SpawngroupDefinition[] SpawngroupDefinitions { get; set; } = new SpawngroupDefinition[0];
        [ProtoMember(11)] public ActivityRef[] DeathActivities { get; set; } = new ActivityRef[0];
        [ProtoMember(1)] public string Id { get; set; } = string.Empty;
        /// <summary>
        /// The initializer makes this true, but protobuf-net treats false as the implicit default
        /// for bool and would skip writing it. IsRequired forces the value onto the wire, so a
        /// false survives a round trip instead of coming back as true.
        /// </summary>
        [ProtoMember(3, IsRequired = true)] public bool OneShotTrigger { get; set; } = true;
        /// <summary>
        /// Assigned an IntVector2D and stored as SerializableIntVector2, so the two types must
        /// convert into each other.
        /// </summary>
        [ProtoMember(5)] public SerializableIntVector2 Position { get; set; } = new IntVector2D(0, 0);

        [Core.Compatibility.Annotations.ReSharper.UsedImplicitly]
        public SpawnmanagerDefinition() {}

        [ProtoMember(2)] public bool SuspendedOnStart { get; set; }
        [ProtoMember(4)] public bool SuspendOnReactivate { get; set; }
        [ProtoMember(6)] public int ID { get; set; }
        [ProtoMember(7)] public int Team { get; set; }
        [ProtoMember(8)] public TurnPhase TurnPhase { get; set; }
        [ProtoMember(9)] public StatusValueThreshold StatusValueThreshold { get; set; }
        [ProtoMember(12)] public int Delay { get; set; }
        [ProtoMember(13)] public int[] Tags { get; set; }
        [ProtoMember(14)] public bool ParallelVisualization { get; set; }
        [ProtoMember(15)] public SerializableVector3 Orientation { get; set; }

        /// <summary>
        /// Exposes the same array as SpawngroupDefinitions as a sequence of the interface type.
        /// </summary>
        [fsIgnore] public IEnumerable<ISpawngroupDefinition> Spawns { get { return SpawngroupDefinitions; } }
        /// <summary>
        /// Explicit implementation, so code that uses the interface gets a sequence while code that
        /// uses the class still sees the array.
        /// </summary>
        [fsIgnore] IEnumerable<ActivityRef> ISpawnmanagerDefinition.DeathActivities { get { return DeathActivities; } }
    }
}
