/*
 * Serializable grid content: its dimensions, the length of one cell, a flat array of Cell records
 * and the obstacle thresholds kept with it.
 */
#region

using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization {
    [ProtoContract]
    public class Grid {
        [ProtoMember(1)]
        public int Width { get; set; }

        [ProtoMember(2)]
        public int Height { get; set; }

        [ProtoMember(3)]
        public float CellLength { get; set; }

        /// <summary>
        /// Starts empty, and nothing in this class checks that its length matches Width times
        /// Height.
        /// </summary>
        [ProtoMember(4)]
        public Cell[] Cells { get; set; } = new Cell[0];

        [ProtoMember(5)]
        public ObstacleThresholds Thresholds { get; set; }
    }
}
