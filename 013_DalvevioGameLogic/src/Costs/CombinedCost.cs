/*
 * Groups several costs into one that is affordable only when every inner cost is affordable, and
 * is paid by paying each inner cost in the order it was added. Condition and Operation are rebuilt
 * from the current inner list on every read, so costs added later show up in them. Serialization
 * writes only the inner cost list, under the InnerCosts key.
 */
namespace Dalvevio.GameLogic.Costs
{
    using JsonFx.Json;
    using Dalvevio.Core.Compatibility;
    using Dalvevio.Core.Compatibility.Serialization;
    using Dalvevio.GameLogic.Conditions;
    using Dalvevio.GameLogic.Effects;
    using Dalvevio.GameLogic.Framework;
    using Dalvevio.GameLogic.Operations;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Dalvevio.Core.Compatibility.Functional;


    // Don't serialize IEnumerable interface, otherwise serializer just emits an array.
    // We also spell out our JSON in the GetMemberMap call.
    [JsonIgnoreIEnumerable]
    public class CombinedCost : ICost, IJsonSerializableObject, IEnumerable<ICost>
    {
        public ICondition<IComposite> Condition
        {
            get
            {
                // Seeding the AND with TrueCondition means it holds at least one entry even when
                // there are no inner costs.
                var conditions = new AndCondition<IComposite>{TrueCondition<IComposite>.Instance};
                mInnerCosts.Select(c => c.Condition).Apply(conditions.Add);

                return conditions;
            }
        }

        public AnOperation Operation
        {
            get
            {
                var operations = new CombinedOperation();
                // Operations are added in inner-cost order, the same order DeductFrom uses.
                mInnerCosts.Select(c => c.Operation).Apply(operations.Add);
                return operations;
            }
        }

        public bool CanBeAffordedBy(IComposite payer)
        {
            // LINQ All returns true on an empty list, so a combined cost with no inner costs is
            // affordable by any payer.
            return mInnerCosts.All(c => c.CanBeAffordedBy(payer));
        }

        public IEnumerable<AnOperationFeedback> DeductFrom(IComposite payer)
        {
            // ToList makes every inner deduction run now, in insertion order, instead of waiting
            // until the caller enumerates the result.
            return mInnerCosts.SelectMany(c => c.DeductFrom(payer)).ToList();
        }

        public void Add(ICost cost)
        {
            mInnerCosts.Add(cost);
        }


        private readonly IList<ICost> mInnerCosts = new List<ICost>();

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            var memberMapBuilder = new MemberMapBuilder<CombinedCost>(this);
            memberMapBuilder.List<ICost>("InnerCosts", c =>  c.mInnerCosts);

            return memberMapBuilder.Build();
        }

        public IEnumerator<ICost> GetEnumerator()
        {
            return mInnerCosts.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
