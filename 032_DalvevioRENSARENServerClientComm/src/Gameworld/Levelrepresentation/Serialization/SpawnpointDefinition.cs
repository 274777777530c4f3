/*
 * Serializable description of one spawn point: where it sits, which way it faces, which template
 * it uses, and its priority. It also holds the activities run on activation, deactivation, spawn
 * and death, an optional status condition, player and role flags, blocked grid cells, named
 * anchors and extra components. protobuf-net maps each member by its tag number, not by
 * declaration order. Collection members start empty, so a point with no such data gives empty
 * collections rather than null.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;
// ReSharper disable AutoPropertyCanBeMadeGetOnly.Global
// ReSharper disable MemberCanBePrivate.Global

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    [ProtoContract]
    public class SpawnpointDefinition : ISpawnpointDefinition
    {
        /// <summary>
        /// Tag 20 is listed first but is matched on the wire by number alone, so its position here
        /// has no effect.
        /// </summary>
        [ProtoMember(20)] public bool InteractionObjectOverride { get; set; }
        [ProtoMember(1)] public int ID { get; set; }
        [ProtoMember(2)] public int Priority { get; set; }
        [ProtoMember(3)] public SerializableIntVector2 Position { get; set; }
        [ProtoMember(4)] public SerializableIntVector2 ViewDirection { get; set; }
        [ProtoMember(5)] public int Template { get; set; }
        [ProtoMember(7)] public ActivityRef[] OnActivatedActivities { get; set; } = new ActivityRef[0];
        [ProtoMember(8)] public ActivityRef[] OnDeactivatedActivities { get; set; } = new ActivityRef[0];
        [ProtoMember(11)] public StatusValueTriggerCondition Condition { get; set; }
        [ProtoMember(12)] public bool IsPlayerSpawn { get; set; }
        [ProtoMember(13)] public bool IsRoleSpawn { get; set; }
        [ProtoMember(14)] public string RoleName { get; set; }
        [ProtoMember(16)] public string UniqueGameObjectIdentifier { get; set; }
        /// <summary>
        /// Starts empty, so a point that lists no blocked cells blocks nothing rather than being
        /// null.
        /// </summary>
        [ProtoMember(17)] public SerializableIntVector2[] BlockedGridCells { get; set; } = new SerializableIntVector2[0];
        [ProtoMember(18)] public string SpawnPointId { get; set; }
        [ProtoMember(6)] public ActivityRef[] DeathActivities { get; set; } = new ActivityRef[0];
        [ProtoMember(9)] public ActivityRef[] OnSpawnActivities { get; set; } = new ActivityRef[0];
        /// <summary>
        /// Anchors are keyed by name; duplicate keys can't exist in the dictionary.
        /// </summary>
        [ProtoMember(23)] public Dictionary<string, Vector3D> Anchors { get; set; } = new Dictionary<string, Vector3D>();
        [ProtoMember(24)] public List<IInstantiableComponent> AdditionalComponents { get; set; } = new List<IInstantiableComponent>();
    }
}
