/*
 * Base class for presentation data types, holding the internal name and the Id. It builds the
 * member map by taking the subclass's members first and then adding its own two.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
    public abstract class APresentationData : IJsonSerializableObject, IIdentifiable
    {
        public string InternalName { get; set; }

        protected abstract IEnumerable<KeyValuePair<string, SerializableMember>> GetSubclassMembers();

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            var result = new Dictionary<string, SerializableMember>();
            // Subclass entries go in first. If a subclass returns the key "InternalName" or "Id",
            // the Add calls below throw ArgumentException, because Dictionary.Add rejects a key
            // that is already present.
            result.AddMany(GetSubclassMembers());

            result.Add("InternalName", new SerializableMember(this, "InternalName"));
            result.Add("Id", new SerializableMember(this, "Id"));

            return result;
        }

        #region IIdentifiable

        /// <summary>
        /// This property is part of IIdentifiable, and GetMemberMap serializes it under "Id".
        /// </summary>
        public ulong Id { get; set; }

        #endregion


    }
}
