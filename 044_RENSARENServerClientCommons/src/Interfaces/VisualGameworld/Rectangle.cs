using System.Collections.Generic;
using JsonFx.Json;
using Dalvevio.Core.Compatibility.Serialization;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
    /// <summary>
    /// An axis-aligned rectangle given by its corner and size, for example the part of an icon
    /// texture that one view shows.
    /// </summary>
    public class Rectangle : IJsonSerializableObject
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<Rectangle>(this)
                .Property("X")
                .Property("Y")
                .Property("Width")
                .Property("Height")
                .Build();
        }
    }
}
