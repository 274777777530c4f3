/*
 * Records how an occupied cell behaves toward one direction: walkability, concealment, corner
 * cutting, height conquering, cover, line-of-sight blocking by height, and two heights, all
 * written by protobuf-net. Instantiate and FromLink both produce copies but differ in how they
 * treat the line-of-sight height data.
 */
using ProtoBuf;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [ProtoContract]
    public class OccupationLink : IInstantiable
    {
        [ProtoMember (1)]
        public DirectionType Direction { get; set; }

        [ProtoMember (2)]
        public CellWalkableType WalkableType { get; set; }

        [ProtoMember (3)]
        public CellConcealmentType ConcealmentType { get; set; }

        [ProtoMember (4)]
        public CellCutCornerType CutCornerType { get; set; }

        [ProtoMember (5)]
        public HeightConquerType HeightConquer { get; set; }

        [ProtoMember (6)]
        public CellCoverType CoverType { get; set; }

        /// <summary>
        /// Each new link starts with its own empty HeightData; the property can still be replaced
        /// by null or by an instance another link also holds.
        /// </summary>
        [ProtoMember (7)]
        public IHeightData<CellLoSBlockingType> LineOfSightHeightData { get; set; } = new HeightData<CellLoSBlockingType>();

        [ProtoMember (8)]
        public float Height { get; set; }

        [ProtoMember(9)]
        public float ConcealmentHeight { get; set; }

        public OccupationLink ()
        {
        }

        /// <summary>
        /// Shallow copy: the value fields are copied, but LineOfSightHeightData is the same object,
        /// so adding entries through the copy also changes the original.
        /// </summary>
        public object Instantiate ()
        {
            return new OccupationLink
            {
                Direction = Direction,
                WalkableType = WalkableType,
                ConcealmentType = ConcealmentType,
                CutCornerType = CutCornerType,
                HeightConquer = HeightConquer,
                CoverType = CoverType,
                LineOfSightHeightData = LineOfSightHeightData,
                Height = Height,
                ConcealmentHeight = ConcealmentHeight
            };
        }

        /// <summary>
        /// Builds a copy with a fresh HeightData container filled entry by entry from the source,
        /// so adding or removing entries on one link does not affect the other.
        /// </summary>
        public static OccupationLink FromLink (OccupationLink other)
        {
            var occupationLink = new OccupationLink
            {
                Direction = other.Direction,
                WalkableType = other.WalkableType,
                ConcealmentType = other.ConcealmentType,
                CutCornerType = other.CutCornerType,
                HeightConquer = other.HeightConquer,
                CoverType = other.CoverType,
                LineOfSightHeightData = new HeightData<CellLoSBlockingType> (),
                Height = other.Height,
                ConcealmentHeight = other.ConcealmentHeight
            };

            // When the source has null height data, the result keeps its empty container instead
            // of null.
            if (other.LineOfSightHeightData != null)
            {
                foreach (HeightDataEntry<CellLoSBlockingType> entry in other.LineOfSightHeightData)
                {
                    occupationLink.LineOfSightHeightData.Add (entry);
                }
            }

            return occupationLink;
        }
    }
}
