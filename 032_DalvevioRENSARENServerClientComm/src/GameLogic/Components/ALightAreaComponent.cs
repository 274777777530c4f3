/*
 * Abstract definition of a lit tile area, with concrete light-cone and light-sphere subtypes. Its
 * configuration is sent with protobuf and left out of savegames: the lit tiles, the line-of-sight
 * and per-tile firing flags, the tile settings, the enter, exit and stay activity references, the
 * range and the world position. The processors and the two runtime collections live only in
 * memory.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using FullSerializer;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Serialization;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Subtype tags 200 and 201 sit well above the member tags 1 to 10, so the two ranges cannot
    /// collide. IgnoreListHandling and fsIgnoreIEnumberable make both serializers write the type as
    /// an object, not as a collection.
    /// </summary>
    [ProtoContract(IgnoreListHandling = true)]
    [ProtoInclude(200, typeof(LightConeAreaComponent))]
    [ProtoInclude(201, typeof(LightSphereAreaComponent))]
    [fsIgnoreIEnumberable]
    public abstract class ALightAreaComponent : IInstantiableComponent, IInstantiable
    {

                /// <summary>
                /// The light area of the area of effect. Contains local grid coordinates.
                /// </summary>
                [IgnoreInSavegame]
                [ProtoMember(1)]
                public List<SerializableIntVector2> LightArea = new List<SerializableIntVector2>();

        [IgnoreInSavegame]
        [ProtoMember(2)]
        public bool IgnoreLineOfSight { get; set; }

        [IgnoreInSavegame]
        [ProtoMember(3)]
        public bool FireOnEachTile { get; set; }

        [IgnoreInSavegame]
        [ProtoMember(4)]
        public OccupationTile OccupationTile { get; set; }

        [IgnoreInSavegame]
        [ProtoMember(5)]
        public VisibilityTile VisibilityTile { get; set; }

        /// <summary>
        /// All three activity arrays default to empty arrays, not null, so code can loop over them
        /// without a null check.
        /// </summary>
        [IgnoreInSavegame]
        [ProtoMember(6)]
        public ActivityRef[] OnEnterActivities { get; set; } = new ActivityRef[0];

        [IgnoreInSavegame]
        [ProtoMember(7)]
        public ActivityRef[] OnExitActivities { get; set; } = new ActivityRef[0];

        [IgnoreInSavegame]
        [ProtoMember(8)]
        public ActivityRef[] OnStayActivities { get; set; } = new ActivityRef[0];
        
        /// <summary>
        /// Neither processor has a ProtoMember tag, so protobuf does not send it and it must be set
        /// on each side after deserialization.
        /// </summary>
        [IgnoreInSavegame]
        public ITileOccupationProcessor TileOccupationProcessor { get; set; }

        [IgnoreInSavegame]
        public ITileVisibilityProcessor TileVisibilityProcessor { get; set; }

        [IgnoreInSavegame]
        [ProtoMember(9)]
        public float LightRange { get; set; }

        [IgnoreInSavegame]
        [ProtoMember(10)]
        public SerializableVector3 LogicWorldPosition { get; set; }

        /// <summary>
        /// Holds runtime tile state keyed by grid coordinate. It is excluded from savegames and
        /// FullSerializer, and with no ProtoMember tag protobuf skips it too, so a deserialized
        /// instance starts with an empty dictionary.
        /// </summary>
        [IgnoreInSavegame]
        [fsIgnore]
        public Dictionary<IntVector2D, TileEffect> ActiveEffectTiles = new Dictionary<IntVector2D, TileEffect>();
        [IgnoreInSavegame]
        [fsIgnore]
        public List<ARuntimeMovementTrigger> MovementTriggers = new List<ARuntimeMovementTrigger>();

        public abstract object Instantiate();
    }
}
