using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Conditions
{
    /// <summary>
    /// Fulfilled when every inner condition is fulfilled; with no inner conditions it is fulfilled.
    /// Enumeration yields the inner conditions, so callers can find the failing ones.
    /// </summary>
    [JsonIgnoreIEnumerable]
    public class AndCondition<T> : ICondition<T>, IEnumerable<ICondition<T>>, IJsonSerializableObject where T : class
    {
        public AndCondition()
        {
            Conditions = new List<ICondition<T>>();
        }

        /// <summary>
        /// The inner conditions in the order they were added.
        /// </summary>
        [UsedImplicitly]
        public List<ICondition<T>> Conditions { get; set; }

        /// <summary>
        /// Creating shorthand syntax for collection initializers.
        /// </summary>
        public void Add(ICondition<T> condition)
        {
            Conditions.Add(condition);
        }

        /// <summary>
        /// Stops at the first inner condition that is not fulfilled.
        /// </summary>
        public bool IsFulfilledBy(T testee)
        {
            return Conditions.All(c => c.IsFulfilledBy(testee));
        }

        public IEnumerator<ICondition<T>> GetEnumerator()
        {
            return Conditions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
                {
                    {"Conditions", new SerializableMember(this, "Conditions")},
                };
        }
    }
}
