/*
 * Marks members that URL serialization of typed objects includes; a non-empty Name replaces the
 * member's own name.
 */
using System;

namespace Dalvevio.Core.Compatibility.Serialization
{
    public class SerializationMemberAttribute : Attribute
    {
        public string Name { get; set; }
    }
}
