/*
 * Applies a list of effects in order to the same parameters and supports collection-initializer
 * syntax through Add. It serializes as an object with an Effects list rather than as a bare array.
 */
namespace Dalvevio.GameLogic.Effects
{
    using JsonFx.Json;
    using Dalvevio.Core.Compatibility.Serialization;
    using Dalvevio.GameLogic.Framework;
    using System.Collections;
    using System.Collections.Generic;


    [JsonIgnoreIEnumerable]
    public sealed class CombinedEffect<T> : IEffect<T>, IEnumerable<IEffect<T>>, IJsonSerializableObject where T : class
    {
        /// <summary>
        /// Replacing the list through this setter also replaces what ApplyTo walks and what Add
        /// appends to.
        /// </summary>
        public List<IEffect<T>> Effects { get; set; }


        public CombinedEffect()
        {
            Effects = new List<IEffect<T>>();
        }

        public void ApplyTo(T activityParameters)
        {
            // Effects run in list order; if an effect changes Effects during this loop, List
            // enumeration throws.
            foreach (IEffect<T> effect in Effects)
            {
                effect.ApplyTo(activityParameters);
            }
        }


        public void Add(IEffect<T> effect)
        {
            Effects.Add(effect);
        }


        public IEnumerator<IEffect<T>> GetEnumerator()
        {
            return Effects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            var memberMapBuilder = new MemberMapBuilder();
            memberMapBuilder.List<CombinedEffect<T>, IEffect<T>>(this, "Effects", (CombinedEffect<T> p) => p.Effects);

            return memberMapBuilder.Build();
        }
    }
}
