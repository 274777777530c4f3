/*
 * A composite calculation that keeps an ordered list of inner calculations and applies each one,
 * in insertion order, to the same activity context. Subclasses supply the serialized member for
 * the list, and GetMemberMap wraps it into a map. Add together with IEnumerable allows
 * collection-initializer syntax.
 */
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using KeyValuePair = System.Collections.Generic.KeyValuePair<string, JsonFx.Json.SerializableMember>;

namespace Dalvevio.GameLogic.Calculations
{
	public abstract class ACombinedCalculation<TActivity> : ICalculation<TActivity>, IEnumerable<ICalculation<TActivity>>, IJsonSerializableObject
		where TActivity : class
    {
		protected readonly IList<ICalculation<TActivity>> InnerCalculations = new List<ICalculation<TActivity>>();

        /// <summary>
        /// Subclasses supply the key and the accessors for serializing InnerCalculations.
        /// </summary>
        protected abstract KeyValuePair CalculationListSerializableMember { get; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder()
                .Add(CalculationListSerializableMember)
                .Build();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<ICalculation<TActivity>> GetEnumerator()
        {
            return InnerCalculations.GetEnumerator();
        }

        public void Add(ICalculation<TActivity> calculation)
        {
            InnerCalculations.Add(calculation);
        }

        public void ApplyTo(TActivity activityContext)
        {
            // Order matters when earlier calculations write context state that later ones read. An
            // empty list leaves the context untouched.
            InnerCalculations.Apply(c => c.ApplyTo(activityContext));
        }
    }
}
