/*
 * Root serializable record of a level. It holds the grid plus arrays of spawn managers, victory
 * conditions, triggers, teams, areas, interactive and world objects, battle objectives and audio
 * event names, along with a few flags. The static constructor registers SerializableIntVector2 as
 * protobuf-net's surrogate for IntVector2D in the default type model. This runs before any Level
 * is constructed, so IntVector2D members are written through that type.
 */
#region

using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using ProtoBuf;
using ProtoBuf.Meta;
using RENSAREN.Core.Compatibility.Serialization;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization {
    /// <summary>
    /// The tag numbers are not contiguous, and the existing numbers define the stored format, so a
    /// new member needs a tag that does not appear here.
    /// </summary>
    [ProtoContract]
    public class Level {
        static Level() { RuntimeTypeModel.Default[typeof(global::RENSAREN.Core.Compatibility.Math.IntVector2D)].SetSurrogate(typeof(SerializableIntVector2)); }

        [UsedImplicitly]
        public Level() { }

        [ProtoMember(1)]
        public Grid Grid { get; set; }

        [ProtoMember(2)]
        public SpawnmanagerDefinition[] SpawnManagers { get; set; } = new SpawnmanagerDefinition[0];

        [ProtoMember(3)]
        public TeamVictoryConditions[] VictoryConditions { get; set; } = new TeamVictoryConditions[0];

        [ProtoMember(4)]
        public MovementTriggerDefinition[] MovementTriggerDefinitions { get; set; } = new MovementTriggerDefinition[0];

        [ProtoMember(5)]
        public TeamDefinition[] TeamDefinitions { get; set; } = new TeamDefinition[0];

        [ProtoMember(6)]
        public AreaOfInterestDefinition[] AreaOfInterestDefinitions { get; set; } = new AreaOfInterestDefinition[0];

        [ProtoMember(10)]
        public TickTriggerDefinition[] TickTriggerDefinitions { get; set; } = new TickTriggerDefinition[0];

        [ProtoMember(11)]
        public TriggerScriptDefinition[] TriggerScriptDefinitions { get; set; } = new TriggerScriptDefinition[0];

        [ProtoMember(13)]
        public InteractiveObjectDefinition[] InteractiveObjects { get; set; } = new InteractiveObjectDefinition[0];

        [ProtoMember(14)]
        public bool WholeMapVisible { get; set; }

        [ProtoMember(15)]
        public bool IsWorldMap      { get; set; }

        /// <summary>
        /// Unlike the other arrays, this one has no initializer, so it is null when the data
        /// carries no named areas.
        /// </summary>
        [ProtoMember(19)]
        public NamedAreaDefinition[] NamedAreas { get; set; }

        [ProtoMember(20)]
        public BattleObjectiveStateComponent[] BattleObjectives { get; set; } = new BattleObjectiveStateComponent[0];

        [ProtoMember(21)]
        public WorldObjectDefinition[] WorldObjects { get; set; } = new WorldObjectDefinition[0];

        /// <summary>
        /// These two are public fields rather than properties, and protobuf-net reads and writes
        /// them the same way.
        /// </summary>
        [ProtoMember(22)]
        public string[] BattleStartAudioEvents          = new string[0];

        [ProtoMember(23)]
        public string[] BattleEndAudioEvents            = new string[0];

        [ProtoMember(24)]
        public bool     DisallowAutosave                { get; set; }
    }
}
