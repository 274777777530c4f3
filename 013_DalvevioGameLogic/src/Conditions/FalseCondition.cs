/*
 * A condition that rejects every testee, null included, shared through one static instance per
 * closed generic type and serialized with no members.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Conditions
{
    /// <summary>
    /// Never fulfilled. One shared stateless instance per testee type, with no serialized members.
    /// </summary>
    public class FalseCondition<T> : ICondition<T>, IJsonSerializableObject where T : class
    {
        /// <summary>
        /// Each closed type, such as FalseCondition&lt;IComposite&gt;, gets its own instance.
        /// </summary>
        private static readonly FalseCondition<T> sInstance = new FalseCondition<T>();

        public static FalseCondition<T> Instance
        {
            get { return sInstance; }
        }

        public bool IsFulfilledBy(T testee)
        {
            return false;
        }

        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            // A new empty map on each call, so changes a caller makes never carry over.
            return new Dictionary<string, SerializableMember>();
        }
    }
}
