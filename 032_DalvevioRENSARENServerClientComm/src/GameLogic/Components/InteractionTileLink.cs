using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// A direction from an interaction tile in which the interaction can be reached. Serialized
    /// with protobuf-net beside InteractionTile; the member numbers must stay stable.
    /// </summary>
    [ProtoContract]
    public class InteractionTileLink
    {
        [ProtoMember (1)]
        public DirectionType DirectionType { get; set; }

        [ProtoMember (2, IsRequired = true)]
        public bool IsValidInteractionLink { get; set; }

        [UsedImplicitly]
        public InteractionTileLink ()
        {
        }
    }
}
