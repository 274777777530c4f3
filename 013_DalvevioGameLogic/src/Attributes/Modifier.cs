/*
 * A modifier holds a constant that either adds to or scales the value of the attributes whose Ids
 * are in its target set. AnAttribute checks applicability through DoesApplyTo and combines all
 * applicable modifiers. The factory methods fix the kind, and the kind is serialized under the key
 * "IsMultiplicative".
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Functional;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Attributes
{
    public class Modifier : IJsonSerializableObject
    {
        #region Constructor
        [UsedImplicitly]
        private HashSet<ulong> mTargetAttributeIds = new HashSet<ulong>();

        [UsedImplicitly]
        public static Modifier CreateForDeserialization()
        {
            return new Modifier();
        }

        private Modifier()
        {
        }

        public Modifier(IEnumerable<ulong> targetAttributeIds)
        {
            // Copies the Ids into this modifier's own set.
            targetAttributeIds.Apply(i => mTargetAttributeIds.Add(i));
        }
        #endregion

        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
                {
                    { "TargetAttributeIds", new SerializableMember(this, typeof(HashSet<ulong>), (o, v) => ((Modifier)o).mTargetAttributeIds = new HashSet<ulong>((IEnumerable<ulong>)v), (o) => ((Modifier)o).mTargetAttributeIds) },
                    { "Constant", new SerializableMember(this, "Constant") },
                    { "IsMultiplicative", new SerializableMember(this, "IsMultiplicativeInsteadOfAdditive") }
                };
        }

        /// <summary>
        /// For a multiplicative modifier this is the factor, where 1.0 means no change. For an
        /// additive one it is added to the base.
        /// </summary>
        public float Constant { get; set; }

        public bool IsMultiplicativeInsteadOfAdditive { get; set; }


        public bool DoesApplyTo(IAttribute attribute)
        {
            // Only the Id is compared, so any attribute type with a matching Id is affected.
            return mTargetAttributeIds.Contains(attribute.Id);
        }

        public static Modifier CreateAdditive(IEnumerable<ulong> targetAttributeIds, float delta)
        {
            return new Modifier(targetAttributeIds)
                {
                    IsMultiplicativeInsteadOfAdditive = false,
                    Constant = delta
                };
        }

        /// <summary>
        /// Example: two modifiers with factor 0.5 combine as 1 + (-0.5) + (-0.5) = 0, which drives
        /// the scaled value to 0.
        /// </summary>
        public static Modifier CreateMultiplicative(IEnumerable<ulong> targetAttributeIds, float factor)
        {
            return new Modifier(targetAttributeIds)
                {
                    IsMultiplicativeInsteadOfAdditive = true,
                    Constant = factor
                };
        }
    }
}
