// Stand-in for the JsonFx fork's IJsonSerializableObject: a class that names its JSON members
// itself. The reader and writer use the map it returns instead of reflecting over the class.
using System.Collections.Generic;

namespace JsonFx.Json
{
    public interface IJsonSerializableObject
    {
        /// <summary>
        /// JSON member name to the member that reads and writes that value on this instance.
        /// </summary>
        IDictionary<string, SerializableMember> GetMemberMap();
    }
}
