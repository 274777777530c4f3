/*
 * Serializable connection from a cell toward a neighbour: target cell id, direction, height,
 * cover, walkability, corner, concealment and height-traversal types, plus line-of-sight height
 * data. A copy constructor duplicates it.
 */
#region

using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using ProtoBuf;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization {
    [ProtoContract]
    public class Link {
        [ProtoMember(1)]
        public int CellId;

        [ProtoMember(2)]
        public float Height;

        [ProtoMember(3)]
        public DirectionType Direction;

        [ProtoMember(4)]
        public CellCoverType CoverType { get; set; }

        [ProtoMember(5)]
        public CellWalkableType WalkableType { get; set; }

        /// <summary>
        /// Tag 6 is not used in this class, so new members need a tag distinct from all the listed
        /// ones.
        /// </summary>
        [ProtoMember(7)]
        public CellCutCornerType CutCorner { get; set; }

        [ProtoMember(8)]
        public CellConcealmentType Concealment { get; set; }

        [ProtoMember(9)]
        public HeightConquerType HeightConquer { get; set; }

        [ProtoMember(10)]
        public HeightData<CellLoSBlockingType> LineOfSightData { get; set; }

        [ProtoMember(11)]
        public float ConcealmentHeight { get; set; }

        [ProtoMember(12)]
        public float ClosestHeightToFromCellHeight { get; set; }

        public Link() { }

        /// <summary>
        /// Copies every member, but LineOfSightData ends up as the same HeightData object as in
        /// other, so changing its entries through either link affects both.
        /// </summary>
        public Link(Link other) {
            CoverType                   = other.CoverType;
            WalkableType                = other.WalkableType;
            CutCorner                   = other.CutCorner;
            Concealment                 = other.Concealment;
            HeightConquer               = other.HeightConquer;
            Direction                   = other.Direction;
            Height                      = other.Height;
            ClosestHeightToFromCellHeight = other.ClosestHeightToFromCellHeight;
            CellId                      = other.CellId;

            LineOfSightData   = other.LineOfSightData;
            ConcealmentHeight = other.ConcealmentHeight;
        }
    }
}
