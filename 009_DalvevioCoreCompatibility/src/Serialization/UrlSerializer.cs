/*
 * Turns either a string-keyed dictionary or an object's reflected members into an
 * application/x-www-form-urlencoded string. Dictionaries are flattened recursively, and nested
 * collections become bracketed, indexed names. For other objects, the members are chosen by
 * reflection, usually filtered by SerializationMemberAttribute. Deserialization is not supported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Reflection;

namespace Dalvevio.Core.Compatibility.Serialization
{
    public class UrlSerializer : IWebSerializer
    {
        public string ContentType
        {
            get { return "application/x-www-form-urlencoded"; }
        }

        public TSerialized Serialize<TSerializee, TSerialized>(TSerializee classToSerialize) where TSerializee : class
        {
            // The dictionary test uses the runtime type, so any object implementing
            // IDictionary<string, object> takes the dictionary path at the top level.
            var serialized = (classToSerialize as IDictionary<string, object>) != null
                                 ? SerializeDictionary((IDictionary<string, object>)classToSerialize, s => s)
                                 : SerializeClass(classToSerialize);

            // The result is always a string. For TSerialized of string it comes back unchanged;
            // other targets go through Convert.ChangeType and may throw.
            return (TSerialized)Convert.ChangeType(serialized, typeof(TSerialized));
        }

        [Obsolete("NotImplemented")]
        public TSerializee Deserialize<TSerializee, TSerialized>(TSerialized serialized) where TSerializee : class
        {
            throw new NotSupportedException();
        }

        [Obsolete("NotImplemented")]
        public IEnumerable<Type> AcceptedTypesForDeserialization
        {
            get { throw new NotSupportedException(); }
        }

        private static string SerializeClass<TSerializee>(TSerializee classToSerialize)
        {
            var sb = new StringBuilder();
            var memberInfos = new List<MemberInfoWithValue>();
            // TSerializee is inferred from Serialize's type argument. With object, for example an
            // anonymous type passed as object, every property including static and non-public ones
            // is written, fields are skipped and no attribute is required. Otherwise both
            // properties and fields are collected and only those carrying
            // SerializationMemberAttribute are kept.
            if (typeof(TSerializee) == typeof(object))
            {
                var properties = classToSerialize.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                memberInfos.AddRange(properties.Select(p => new MemberInfoWithValue(p, () => p.GetValueAotCompatible(classToSerialize, null))));
            }
            else
            {
                var properties = classToSerialize.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                var members = classToSerialize.GetType().GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                memberInfos.AddRange(properties.Select(property => new MemberInfoWithValue(property, () => property.GetValueAotCompatible(classToSerialize, null))));
                memberInfos.AddRange(members.Select(member => new MemberInfoWithValue(member, () => member.GetValue(classToSerialize))));
                memberInfos = memberInfos.Where(m => m.GetCustomAttributes(typeof(SerializationMemberAttribute), true).Any()).ToList();
            }

            foreach (var memberInfo in memberInfos)
            {
                var serializationMemberAttribute = memberInfo.GetCustomAttributes(typeof(SerializationMemberAttribute), true).FirstOrDefaultAotCompatible() as SerializationMemberAttribute;
                // For example, a field marked with Name "user_id" and holding 7 is written as
                // user_id=7; without a Name it is written under the field's own name.
                var name = serializationMemberAttribute != null && !string.IsNullOrEmpty(serializationMemberAttribute.Name) ? serializationMemberAttribute.Name : memberInfo.Name;
                var value = memberInfo.GetValue();
                // A null member value is skipped, as on the dictionary path.
                if (value == null)
                {
                    continue;
                }
                // Names are not escaped. The value's ToString uses the current culture, so numbers
                // with decimals may be formatted with a culture-specific separator.
                var convertedValue = Uri.EscapeDataString(value.ToString()).Replace("%20", "+");
                // The '&' goes before every pair except the first one written, so skipped null
                // members leave no extra separators.
                if (sb.Length > 0)
                {
                    sb.Append("&");
                }
                sb.Append(name);
                sb.Append("=");
                sb.Append(convertedValue);
            }
            return sb.ToString();
        }

        /// <summary>
        /// getItemName maps an entry key to the name written; the top-level call passes the
        /// identity function.
        /// </summary>
        private static string SerializeDictionary(IEnumerable<KeyValuePair<string, object>> dictionaryToSerialize, Func<string, string> getItemName)
        {
            var sb = new StringBuilder();
            foreach (var entry in dictionaryToSerialize)
            {
                var name = entry.Key;
                var value = entry.Value;
                // Entries with a null or empty key or a null value are dropped without writing
                // anything.
                if (!string.IsNullOrEmpty(name) && value != null)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append("&");
                    }
                    string result;
                    // Collections are renumbered into a dictionary keyed "0", "1", ... and
                    // serialized recursively under bracketed names. For example, ids holding 4 and
                    // 5 becomes ids[0]=4&ids[1]=5, and a nested array produces names such as
                    // ids[0][1]; the brackets are not escaped.
                    if (value is System.Collections.ICollection)
                    {
                        var collection = value as System.Collections.ICollection;
                        var enumerator = collection.GetEnumerator();
                        var dict = new Dictionary<string, object>();
                        int index = 0;
                        while (enumerator.MoveNext())
                        {
                            // Invariant culture keeps the index text as plain ASCII digits
                            // whatever the current culture is.
                            dict.Add(index.ToString(CultureInfo.InvariantCulture), enumerator.Current);
                            index++;
                        }
                        // The new name function wraps the outer getItemName, so names build up
                        // across nesting levels.
                        result = SerializeDictionary(dict, i => string.Format("{0}[{1}]", getItemName(name), i));
                        sb.Append(result);
                    }
                    else
                    {
                        result = Uri.EscapeDataString(value.ToString()).Replace("%20", "+");
                        sb.Append(getItemName(name));
                        sb.Append("=");
                        sb.Append(result);
                    }
                }
            }
            return sb.ToString();
        }
    }
}
