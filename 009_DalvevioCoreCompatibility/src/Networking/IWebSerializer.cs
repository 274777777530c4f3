/*
 * Serializer for web bodies that also declares its content type and the types it accepts for
 * deserialization.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    using System;
    using System.Collections.Generic;

    public interface IWebSerializer : ISerializer {
        string ContentType { get; }
        IEnumerable<Type> AcceptedTypesForDeserialization { get; }
    }
}
