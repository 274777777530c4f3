/*
 * An attribute whose unmodified value is a stored ValueBase, passed through AnAttribute's modifier
 * and cap pipeline. Equality compares the Id and the base value within a tolerance; modifiers and
 * caps play no part in it. The class serializes as Id and ValueBase.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Attributes
{
    public class ValueBasedAttribute : AnAttribute, IEquatable<ValueBasedAttribute>, IJsonSerializableObject
    {
        /// <summary>
        /// Example: bases of 10.0 and 10.0005 compare equal, while 10.0 and 10.002 do not.
        /// </summary>
        private const float Epsilon = 0.001f;

        [UsedImplicitly]
        public static ValueBasedAttribute CreateForDeserialization()
        {
            return new ValueBasedAttribute();
        }

        /// <summary>
        /// Leaves Id and ValueBase at 0 until deserialization sets them. The cap function is
        /// already the identity from the base constructor.
        /// </summary>
        private ValueBasedAttribute()
        {
        }

        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
                {
                    { "Id", new SerializableMember(this, typeof (ulong), (o, v) => ((ValueBasedAttribute) o).Id = (ulong) v, (o) => ((ValueBasedAttribute) o).Id) },
                    { "ValueBase", new SerializableMember(this, typeof (float), (o, v) => ValueBase = (float) v, (o) => ValueBase) }
                };
        }

        public ValueBasedAttribute(ulong id)
            : base(id)
        {
        }

        #region Base class overrides

        protected override float UnmodifiedValue
        {
            get { return ValueBase; }
        }

        #endregion

        #region Capabilities

        public float ValueBase { get; set; }

        public bool Equals(ValueBasedAttribute other)
        {
            // Only this typed overload uses the tolerance comparison.
            return !ReferenceEquals(other, null) && Id == other.Id && Math.Abs(ValueBase - other.ValueBase) < Epsilon;
        }

        #endregion

        public override string ToString()
        {
            // The placeholders are swapped, so the Id prints first. Id 3 with base 12.5 gives "Id
            // #3 ValueBase = 12.5".
            return string.Format("Id #{1} ValueBase = {0}", ValueBase, Id);
        }
    }
}
