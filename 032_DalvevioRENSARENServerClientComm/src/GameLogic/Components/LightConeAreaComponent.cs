/*
 * Cone-shaped light area that adds an angle and a direction to the light area base; both are
 * written by protobuf and left out of savegames.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// These attributes make protobuf-net and FullSerializer write this type's members instead of
    /// treating it as a list.
    /// </summary>
    [ProtoContract(IgnoreListHandling = true)]
    [fsIgnoreIEnumberable]
    public class LightConeAreaComponent : ALightAreaComponent
    {
        // ReSharper disable once MemberCanBePrivate.Global
        [IgnoreInSavegame]
        [ProtoMember(1)]
        public float LightAngle { get; set; }

        [IgnoreInSavegame]
        [ProtoMember(2)]
        public SerializableVector3 LightDirection { get; set; }

        public override object Instantiate()
        {
            // LightArea and the enter, exit and stay activities are copied into new collections so
            // the clone can change them on its own; every other value, LightDirection included, is
            // assigned directly, and a null in any of those four collections makes ToList or
            // ToArray throw.
            return new LightConeAreaComponent()
            {
                LightArea = LightArea.ToList(),
                IgnoreLineOfSight = IgnoreLineOfSight,
                FireOnEachTile = FireOnEachTile,
                OccupationTile = OccupationTile,
                VisibilityTile = VisibilityTile,
                TileOccupationProcessor = TileOccupationProcessor,
                TileVisibilityProcessor = TileVisibilityProcessor,
                LightRange = LightRange,
                LightAngle = LightAngle,
                LightDirection = LightDirection,
                LogicWorldPosition = LogicWorldPosition,
                OnEnterActivities = OnEnterActivities.ToArray(),
                OnExitActivities = OnExitActivities.ToArray(),
                OnStayActivities = OnStayActivities.ToArray()
            };
        }
    }
}
