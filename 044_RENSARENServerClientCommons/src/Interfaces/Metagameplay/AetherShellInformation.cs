/*
 * Describes one aether shell by id, rarity, category and the achievement ids it requires. Its
 * serialized shape is set by a hand-built member map. The property names and map keys must match
 * for JSON serialization to read and write each value.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    // CautionDataMember: This data object is used in server-client communication and an API that clients can access!
    // Do not fiddle with it or serialization will break.
    public class AetherShellInformation : IJsonSerializableObject, IIdentifiable
    {
        public ulong Rarity
        {
            get;
            set;
        }

        public ulong Id
        {
            get;
            set;
        }

        public ulong Category
        {
            get;
            set;
        }

        /// <summary>
        /// Holds achievement ids. It is never set here, so it is null until assigned or
        /// deserialized.
        /// </summary>
        public ulong[] AchievementRequirements
        {
            get;
            set;
        }

        #region IJsonSerializableObject Members

        /// <summary>
        /// Each key is the property name given to SerializableMember. Renaming a property means
        /// changing both strings, or that value will no longer be serialized.
        /// </summary>
        public IDictionary<string, JsonFx.Json.SerializableMember> GetMemberMap()
        {
            return new Dictionary<string, JsonFx.Json.SerializableMember>()
            {
               { "Rarity", new JsonFx.Json.SerializableMember(this, "Rarity") },
               { "Id", new JsonFx.Json.SerializableMember(this, "Id") },
               { "Category", new JsonFx.Json.SerializableMember(this, "Category") },
               { "AchievementRequirements", new JsonFx.Json.SerializableMember(this, "AchievementRequirements") },
            };
        }
        #endregion IJsonSerializableObject Members
    }
}
