/*
 * Sphere-shaped light area with no members of its own; Instantiate builds the clone from values
 * held by the base.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using FullSerializer;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// These attributes make protobuf-net and FullSerializer write this type by its members rather
    /// than as an enumerable.
    /// </summary>
    [ProtoContract(IgnoreListHandling = true)]
    [fsIgnoreIEnumberable]
    public class LightSphereAreaComponent : ALightAreaComponent
    {
        public override object Instantiate()
        {
            // LightArea and the enter, exit and stay activities get new collections; a null in any
            // of them makes ToList or ToArray throw.
            return new LightSphereAreaComponent()
            {
                LightArea = LightArea.ToList(),
                IgnoreLineOfSight = IgnoreLineOfSight,
                FireOnEachTile = FireOnEachTile,
                OccupationTile = OccupationTile,
                VisibilityTile = VisibilityTile,
                TileOccupationProcessor = TileOccupationProcessor,
                TileVisibilityProcessor = TileVisibilityProcessor,
                LightRange = LightRange,
                LogicWorldPosition = LogicWorldPosition,
                OnEnterActivities = OnEnterActivities.ToArray(),
                OnExitActivities = OnExitActivities.ToArray(),
                OnStayActivities = OnStayActivities.ToArray()
            };
        }
    }
}
