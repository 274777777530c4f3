/*
 * Describes one tile an object occupies, relative to the object's root: whether it blocks the
 * position, whether it can be targeted, its height and its per-direction links. The serialized
 * position forwards to RelativePositionInt2D, which only this class can set.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [ProtoContract]
    public class OccupationTile : IInstantiable
    {
        /// <summary>
        /// Reads and writes go through implicit conversions between SerializableIntVector2 and
        /// IntVector2D; outside code sets the position through this property.
        /// </summary>
        [ProtoMember (1)]
        public SerializableIntVector2 RelativePosition
        {
            get { return RelativePositionInt2D; }
            set { RelativePositionInt2D = value; }
        }

        [ProtoIgnore, FullSerializer.fsIgnore]
        public IntVector2D RelativePositionInt2D { get; private set; }

        [ProtoMember (2)]
        public bool BlocksPosition { get; set; }

        [ProtoMember (3)]
        public OccupationLinkChangeCollection Links { get; set; } = new OccupationLinkChangeCollection();

        [ProtoMember (4)]
        public float Height { get; set; }

        [ProtoMember (5)]
        public bool Targetable { get; set; }

        public OccupationTile ()
        {
        }

        /// <summary>
        /// Value fields are copied and Links is cloned through its own Instantiate, so the copy
        /// holds separate link objects.
        /// </summary>
        public object Instantiate ()
        {
            return new OccupationTile
            {
                BlocksPosition = BlocksPosition,
                RelativePosition = RelativePosition,
                Height = Height,
                Targetable = Targetable,
                Links = (OccupationLinkChangeCollection) Links.Instantiate ()
            };
        }

        /// <summary>
        /// Each read builds a new tile at the origin, so callers may change the returned tile
        /// without affecting later reads; the two root tiles differ only in BlocksPosition.
        /// </summary>
        public static OccupationTile RootBlocksPositionTile
        {
            get
            {
                return new OccupationTile
                {
                    BlocksPosition = true,
                    Targetable = true,
                    RelativePosition = IntVector2D.Zero
                };
            }
        }

        public static OccupationTile RootDontBlocksPositionTile
        {
            get
            {
                return new OccupationTile
                {
                    BlocksPosition = false,
                    Targetable = true,
                    RelativePosition = IntVector2D.Zero
                };
            }
        }
    }
}
