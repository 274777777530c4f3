/*
 * Carries the payload for a comic-style dynamic window: an identifier, a sequence of text lines
 * and an integer callback value. All three are exposed to JSON serialization through a member map.
 */
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData
{
    public class ComicData : IIdentifiable, IJsonSerializableObject
    {
        #region Properties

        public ulong Id { get; set; }

        public IEnumerable<string> SpokenTexts { get; set; }

        public int TriggerCallback { get; set; }

        #endregion Properties

        #region IJsonSerializableObject

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Registers the three properties by name; a property left out here is not part of the
            // member map.
            return new MemberMapBuilder<ComicData>(this)
                    .Property("Id")
                    .Property("SpokenTexts")
                    .Property("TriggerCallback")
                    .Build();
        }

        #endregion IJsonSerializableObject
    }
}
