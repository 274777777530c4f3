/*
 * Dictionary-based container of identifiable items that serializes as an object with a single
 * Activities member, whose value comes from the base class's SerializableValuesMember.
 */
namespace Dalvevio.GameLogic.Framework
{
    using JsonFx.Json;
    using System.Collections.Generic;


    public class ActivityContainer<T> : ADictionaryContainerOfIdentifiables<T>, IJsonSerializableObject where T : IIdentifiable
    {
        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
                   {
                       {"Activities", SerializableValuesMember}
                   };
        }
    }
}
