/*
 * A tutorial step that drives the audience: a single cheer, an endless cheer, or stopping the
 * endless one. The chosen method is serialized as one property.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Tutorial
{
    public class AudienceTutorialAction : ITutorialAction, IJsonSerializableObject
    {
        /// <summary>
        /// With no explicit values, the members are numbered 0, 1 and 2 in the order they are
        /// declared.
        /// </summary>
        public enum AudienceMethods
        {
            Cheer,
            EndlessCheer,
            StopEndless
        }

        public AudienceMethods Action { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<AudienceTutorialAction>(this).Property("Action").Build();
        }
    }
}
