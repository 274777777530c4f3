/*
 * A dictionary-backed container of identifiable functions that serializes under a single key.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Framework
{
    /// <summary>
    /// A Container of identifiable Functions.
    /// </summary>
    public class FunctionContainer<T> : ADictionaryContainerOfIdentifiables<IFunction<T>>, IJsonSerializableObject
    {
        /// <summary>
        /// Only the stored values are written, under the key Functions, through the base class's
        /// SerializableValuesMember.
        /// </summary>
        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
                {
                    {"Functions", SerializableValuesMember},                    
                };
        }
    }
}
