/*
 * A tutorial step that opens a window chosen by WindowId and passes it DataId. Both ulongs are
 * serialized.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Tutorial
{
    public class OpenWindowTutorialAction : ITutorialAction, IJsonSerializableObject
    {
        public ulong WindowId { get; set; }
        public ulong DataId { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Each Property call adds one member by name, so these strings must match the property
            // names.
            return new MemberMapBuilder<OpenWindowTutorialAction>(this)
              .Property("WindowId")
              .Property("DataId")
              .Build();
        }
    }
}
