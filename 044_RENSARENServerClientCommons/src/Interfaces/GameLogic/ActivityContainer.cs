/*
 * Stores EnyActivity objects in the dictionary container inherited from
 * ADictionaryContainerOfIdentifiables. They are serialized under the single key "Activities",
 * using the values member supplied by the base class.
 */
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.GameLogic
{
    public class ActivityContainer : ADictionaryContainerOfIdentifiables<EnyActivity>, IJsonSerializableObject
    {
        #region IJsonSerializableObject

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
            {
                { "Activities", SerializableValuesMember }
            };
        }

        #endregion IJsonSerializableObject
    }
}
