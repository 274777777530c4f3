/*
 * Serializable description of one grid cell: its height, surface normal, audio environment,
 * walkability and line-of-sight height data. It also holds per-direction links and offset heights,
 * with lookups that pick the entry for a given direction.
 */
#region

using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using static Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters;
using FullSerializer;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Serialization;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization {
    [ProtoContract]
    public class Cell {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public float Height { get; set; }

        [ProtoMember(3)]
        public Link[] Links { get; set; } = new Link[0];

        [ProtoMember(4)]
        public HeightData<CellLoSBlockingType> LineOfSightData { get; set; }

        /// <summary>
        /// Defaults to the upward unit vector, so a cell without tag 5 in its data still has (0, 1,
        /// 0) here rather than a zero vector.
        /// </summary>
        [ProtoMember(5)]
        public SerializableVector3 Normal { get; set; } = new SerializableVector3(0, 1, 0);

        [ProtoMember(6)]
        public DirectionalOffsetCellHeight[] CellHeights { get; set; } = new DirectionalOffsetCellHeight[0];

        [ProtoMember(7)]
        public TailsType AudioEnvironment { get; set; }

        [ProtoMember(8)]
        public CellWalkableType Walkability { get; set; }

        public Link this[DirectionType direction] => GetByDirection(direction);

        /// <summary>
        /// Linear search over Links that returns the first link whose Direction matches, or null
        /// when none does. If two links share a direction, only the earlier one can be reached here
        /// or through the indexer.
        /// </summary>
        public Link GetByDirection(DirectionType direction) => Links.FirstOrDefault(p => p.Direction == direction);

        /// <summary>
        /// Same first-match search over CellHeights, returning null when no entry has that
        /// direction.
        /// </summary>
        public DirectionalOffsetCellHeight GetCellHeightByDirection(DirectionType direction) => CellHeights.FirstOrDefault(p => p.Direction == direction);
    }

    [ProtoContract]
    public class DirectionalOffsetCellHeight {
        [ProtoMember(1)]
        public float Height;

        [ProtoMember(2)]
        public DirectionType Direction;
    }
}
