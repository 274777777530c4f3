/*
 * Builds an application/x-www-form-urlencoded string from arguments given as alternating keys and
 * values. Serialize exposes this for the object-array-to-string pairing only; other pairings,
 * deserialization and AcceptedTypesForDeserialization all throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Reflection;

namespace Dalvevio.Core.Compatibility.Serialization
{
    public sealed class UrlParameterFormatter : IWebSerializer
    {
        public static string Combine([NotNull] params object[] values)
        {
            var sb = new StringBuilder();
            // i advances by two, so values[i] is always a key and values[i + 1] is its value.
            for (var i = 0; i < values.Length - 1; i += 2)
            {
                Throw.CheckArgument(values[i] != null, "Value at position {0} should not be null", i);
                // Keys are written as their ToString text without escaping; only values are
                // escaped.
                var key = values[i].ToString();
                Throw.CheckArgument(!string.IsNullOrEmpty(key), "Value at position {0} should not be empty", i);
                Throw.CheckArgument(values[i + 1] != null, "Value at position {0} should not be null", i + 1);
                var value = values[i + 1].ToString();
                // EscapeDataString turns a space into %20, which is then rewritten as '+'. For
                // example, the pair "q" and "a b" becomes q=a+b.
                var convertedValue = Uri.EscapeDataString(value).Replace("%20", "+");
                sb.Append(key).Append("=").Append(convertedValue);
                if (i < values.Length - 2)
                {
                    sb.Append("&");
                }
            }
            return sb.ToString();
        }

        public TSerialized Serialize<TSerializee, TSerialized>(TSerializee serializee) where TSerializee : class
        {
            // The test uses the generic arguments, not the runtime type, so an object array passed
            // with TSerializee declared as object is rejected.
            if (typeof(TSerializee) == typeof(object[]) && typeof(TSerialized) == typeof(string))
            {
                return (TSerialized)(object)Combine((object[])(object)serializee);
            }

            throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                "Serialization {0} -> {1} is not supported", typeof(TSerializee), typeof(TSerialized)));
        }

        public TSerializee Deserialize<TSerializee, TSerialized>(TSerialized serialized) where TSerializee : class
        {
            throw new NotSupportedException();
        }

        public IEnumerable<Type> AcceptedTypesForDeserialization
        {
            get { throw new NotSupportedException(); }
        }

        public string ContentType
        {
            get { return "application/x-www-form-urlencoded"; }
        }
    }
}
