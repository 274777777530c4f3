/*
 * Charges a change to a status value by building its condition and its operation from the same id
 * and delta, and exposes both members to the JSON serializer.
 */
namespace Dalvevio.GameLogic.Costs
{
    using JsonFx.Json;
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;
    using Dalvevio.GameLogic.Conditions;
    using Dalvevio.GameLogic.Operations;
    using System.Collections.Generic;


    public class StatusValueCost : Cost, IJsonSerializableObject
    {
        [UsedImplicitly]
        public static StatusValueCost CreateForDeserialization()
        {
            // Entry point for deserialization; the object starts with null Condition and Operation
            // until the serializer fills them.
            return new StatusValueCost();
        }


        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            // Only these two members are mapped, so the id and delta survive serialization only
            // inside them.
            var memberMap = new Dictionary<string, SerializableMember>();
            memberMap.Add("Condition", new SerializableMember(this, "Condition"));
            memberMap.Add("Operation", new SerializableMember(this, "Operation"));

            return memberMap;
        }


        private StatusValueCost() : base(null, null)
        {
        }

        public StatusValueCost(ulong statusValueId, float delta)
            : base(new StatusValueOperationCondition(statusValueId, delta), new StatusValueOperation(statusValueId, delta))
        {
        }
    }
}
