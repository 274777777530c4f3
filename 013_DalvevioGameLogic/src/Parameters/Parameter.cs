/*
 * An identified float value with an optional display name. Id and Value have private setters, so
 * they are set only by the constructor or by the serializer's member map; Name is freely settable.
 * Equality and hashing use Id and Value only, so two parameters differing just in name compare
 * equal.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using Dalvevio.Core.Compatibility.Serialization;

namespace Dalvevio.GameLogic.Parameters
{
    public class Parameter : IEquatable<Parameter>, IIdentifiable, INamed, IJsonSerializableObject
    {
        [UsedImplicitly]
        public static Parameter CreateForDeserialization()
        {
            return new Parameter();
        }

        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            // Id and Value need explicit setter lambdas because their setters are private; Name is
            // mapped by property name.
            return new Dictionary<string, SerializableMember>
            {
                { "Id", new SerializableMember(this, typeof(ulong), (o,v) => ((Parameter)o).Id = (ulong)v, o => ((Parameter)o).Id) },
                { "Value", new SerializableMember(this, typeof(float), (o,v) => ((Parameter)o).Value = (float)v, o => ((Parameter)o).Value) },
                { "Name", new SerializableMember(this, "Name") }
            };
        }

        /// <summary>
        /// Private so only CreateForDeserialization can create an empty instance for the
        /// serializer.
        /// </summary>
        private Parameter()
        {
        }

        public Parameter(ulong id, float value)
        {
            Id = id;
            Value = value;
        }

        public float Value { get; private set; }

        public string Name { get; set; }

        public bool Equals(Parameter other)
        {
            if (other == null)
            {
                return false;
            }

            if (other.Id == Id)
            {
                // Float Equals treats NaN as equal to NaN, unlike the == operator on floats.
                return other.Value.Equals(Value);
            }

            return false;
        }

        public ulong Id { get; private set; }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(Name)) {
                // Indexed arguments put the name first, e.g. "Parameter Speed = 1.5 (#7)";
                // invariant culture keeps the decimal point regardless of locale.
                return string.Format(CultureInfo.InvariantCulture, "Parameter {2} = {1} (#{0})", Id, Value, Name);
            }
            // Example without a name: "Parameter #7 = 1.5".
            return string.Format(CultureInfo.InvariantCulture, "Parameter #{0} = {1}", Id, Value);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // The exact type check means an instance of a derived type never equals a Parameter.
            if (obj.GetType() != typeof(Parameter)) return false;
            return Equals((Parameter)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying by 397 before the XOR spreads the Id bits; both parts match what
                // Equals compares, so equal parameters hash equally.
                return (Id.GetHashCode() * 397) ^ Value.GetHashCode();
            }
        }

        public static bool operator ==(Parameter left, Parameter right)
        {
            // A null left side equals only a null right side; otherwise Equals(Parameter) decides,
            // returning false for a null right side.
            return !ReferenceEquals(left, null) ? left.Equals(right) : ReferenceEquals(right, null);
        }

        public static bool operator !=(Parameter left, Parameter right)
        {
            return !(left == right);
        }
    }
}
