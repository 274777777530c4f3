/*
 * Serializable spawn group: id, weight, spawn points, spawn activities, squad id and squad tags,
 * also exposed through ISpawngroupDefinition.
 */
#region

using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using FullSerializer;
using ProtoBuf;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization {
    [ProtoContract]
    public class SpawngroupDefinition : ISpawngroupDefinition {
        [ProtoMember(1)]
        public int ID { get; set; }

        [ProtoMember(2)]
        public SpawnpointDefinition[] SpawnpointDefinitions { get; set; } = new SpawnpointDefinition[0];

        [ProtoMember(3)]
        public int Weight { get; set; }

        [ProtoMember(4)]
        public ActivityRef[] SpawnActivities { get; set; } = new ActivityRef[0];

        /// <summary>
        /// Holds the string Default when the data supplies no squad id.
        /// </summary>
        [ProtoMember(5)]
        public string SquadID { get; set; } = "Default";

        [ProtoMember(6)]
        public List<string> SquadTagStrings { get; set; } = new List<string>(0);

        /// <summary>
        /// Hands out the SpawnpointDefinitions array itself as the interface sequence rather than a
        /// copy.
        /// </summary>
        [fsIgnore]
        public IEnumerable<ISpawnpointDefinition> Spawns { get {
                return SpawnpointDefinitions;
            } }

        /// <summary>
        /// Explicit interface member that returns the same array as the public SpawnActivities
        /// property.
        /// </summary>
        [fsIgnore]
        IEnumerable<ActivityRef> ISpawngroupDefinition.SpawnActivities => SpawnActivities;
    }
}
