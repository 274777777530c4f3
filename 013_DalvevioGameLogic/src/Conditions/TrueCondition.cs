using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Conditions
{
    /// <summary>
    /// Always fulfilled. One shared stateless instance per testee type, with no serialized members.
    /// </summary>
    public class TrueCondition<T> : ICondition<T>, IJsonSerializableObject where T : class
    {
        private static readonly TrueCondition<T> sInstance = new TrueCondition<T>();

        public static TrueCondition<T> Instance
        {
            get { return sInstance; }
        }

        public bool IsFulfilledBy(T testee)
        {
            return true;
        }

        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>();
        }
    }
}
