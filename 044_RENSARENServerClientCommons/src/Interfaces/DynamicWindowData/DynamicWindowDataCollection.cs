/*
 * Gathers window payloads of mixed types into one list typed as IIdentifiable. The collection can
 * be enumerated directly and is serialized as a single list member. ComicData, DialogueData and
 * EmptyData can share the list because each implements IIdentifiable.
 */
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData
{
    public class DynamicWindowDataCollection : IDynamicWindowDataCollection, IEnumerable<IIdentifiable>, IJsonSerializableObject
    {
        #region Constructors

        public DynamicWindowDataCollection()
        {
            // Starts with an empty list so that a fresh instance enumerates without items; if null
            // is assigned through the setter, enumerating throws a NullReferenceException.
            DynamicWindowData = new List<IIdentifiable>();
        }

        #endregion Constructors

        #region Properties

        public IList<IIdentifiable> DynamicWindowData { get; set; }

        #endregion Properties

        #region IEnumerable

        public IEnumerator<IIdentifiable> GetEnumerator()
        {
            return DynamicWindowData.GetEnumerator();
        }

        /// <summary>
        /// The non-generic enumerator forwards to the generic one, so both walk the same list.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion IEnumerable

        #region IJsonSerializableObject

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // The list is registered through a getter lambda, with IIdentifiable as its element
            // type, rather than through a name-based Property call.
            return new MemberMapBuilder<DynamicWindowDataCollection>(this)
                    .List<IIdentifiable>("DynamicWindowData", collection => collection.DynamicWindowData)
                    .Build();
        }

        #endregion IJsonSerializableObject
    }
}
