/*
 * Serializable named group of grid positions with a priority; Positions is a set, so a position
 * listed twice is kept once.
 */
#region

using System.Collections.Generic;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization {
    [ProtoContract]
    public class NamedAreaDefinition {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public HashSet<IntVector2D> Positions { get; set; } = new HashSet<IntVector2D>();

        [ProtoMember(3)]
        public int Priority { get; set; }
    }
}
