/*
 * A status value whose maximum is the live Value of its source attribute, and Reset fills Current
 * up to that maximum. The public constructor resets right away, so a new instance starts full.
 * Deserialization restores Id, Current, SourceAttribute and CapValueFunction without resetting,
 * which keeps a saved amount that was partly used up.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Attributes
{
    /// <summary>
    /// Status value where the maximum comes from a <see cref="IAttribute" />.
    /// </summary>
    public sealed class MaximumBasedStatusValue : AnAttributeBasedStatusValue, IJsonSerializableObject
    {
        /// <summary>
        /// Deserialization entry point, which goes through the private constructor and skips Reset.
        /// </summary>
        [UsedImplicitly]
        public static MaximumBasedStatusValue CreateForDeserialization()
        {
            return new MaximumBasedStatusValue();
        }

        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
                {
                    {
                        "Id",
                        new SerializableMember(this, typeof (ulong), (o, v) => Id = (ulong) v,
                                               (o) => Id)
                    },
                    {
                        "Current",
                        new SerializableMember(this, typeof (float), (o, v) => Current = (float) v,
                                               (o) => Current)
                    },
                    {
                        "SourceAttribute",
                        new SerializableMember(this, typeof (IAttribute), (o, v) => SourceAttribute = (IAttribute) v,
                                               (o) => SourceAttribute)
                    },
                    { "CapValueFunction", new SerializableMember(this, "CapValueFunction") }
                };
        }

        private MaximumBasedStatusValue()
        {
        }

        public MaximumBasedStatusValue(ulong id, IAttribute sourceAttribute)
            : base(id, sourceAttribute)
        {
            // Must run after the base constructor, because Reset reads SourceAttribute, which the
            // base constructor assigns.
            Reset();
        }

        public float Maximum
        {
            // Not cached. If modifiers lower the source's value, Current is not adjusted and can
            // sit above Maximum.
            get { return SourceAttribute.Value; }
        }

        #region Reset

        public override void Reset()
        {
            // Assigns Current directly, bypassing CapValueFunction.
            Current = Maximum;
        }

        #endregion
    }
}
