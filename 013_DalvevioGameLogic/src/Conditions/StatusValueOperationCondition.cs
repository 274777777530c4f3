using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Conditions
{
    /// <summary>
    /// Tells, without changing anything, whether a StatusValueOperation with the same id and delta
    /// may be applied: the composite holds the status value, and adding the delta leaves none of
    /// its values below zero. For example, Current 2 allows a delta of -2 but not -3.
    /// </summary>
    public class StatusValueOperationCondition : ICondition<IComposite>, IJsonSerializableObject
    {
        [UsedImplicitly]
        public static StatusValueOperationCondition CreateForDeserialization()
        {
            return new StatusValueOperationCondition();
        }

        private StatusValueOperationCondition()
        {
        }

        public StatusValueOperationCondition(ulong statusValueId, float delta)
        {
            StatusValueId = statusValueId;
            Delta = delta;
        }

        [UsedImplicitly]
        public ulong StatusValueId { get; set; }

        [UsedImplicitly]
        public float Delta { get; set; }

        public bool IsFulfilledBy(IComposite testee)
        {
            var statusValues = testee.GetComponents<IStatusValueContainer>()
                                     .Where(c => c.DoesContain(StatusValueId))
                                     .Select(c => c[StatusValueId])
                                     .ToList();
            return statusValues.Count > 0 && statusValues.All(v => v.Current + Delta >= 0);
        }

        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
                {
                    {"StatusValueId", new SerializableMember(this, "StatusValueId")},
                    {"Delta", new SerializableMember(this, "Delta")},
                };
        }
    }
}
