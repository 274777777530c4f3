// Stand-in for the JsonFx fork's JsonDataReader: reads JSON into an object graph of the asked
// type. Type hints choose the concrete class, IJsonSerializableObject instances are filled
// through their member map, other classes through their public read/write properties and fields;
// reference hints share one instance. Parsing is done by Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
    /// <summary>
    /// Deserialize parses the whole input into a Newtonsoft token tree first, then Read walks that
    /// tree recursively: objects go to ReadObject, arrays to ReadArray and all other values to
    /// ReadScalar, and each of these calls Read again for nested values, passing the member or
    /// element type as the target. Reference ids are stored in the settings' References table. An
    /// object that carries an id must therefore be read before any later object that holds only
    /// that id, or a KeyNotFoundException follows. Ids stay in the table for as long as the
    /// settings object is used.
    /// </summary>
    public class JsonDataReader
    {
        private readonly JsonReaderSettings mSettings;

        public JsonDataReader(JsonReaderSettings settings)
        {
            mSettings = settings ?? new JsonReaderSettings();
        }

        public JsonReaderSettings Settings { get { return mSettings; } }

        public object Deserialize(TextReader input, Type type)
        {
            if (input == null) throw new ArgumentNullException("input");
            JToken token;
            using (var reader = new JsonTextReader(input) { DateParseHandling = DateParseHandling.None, CloseInput = false })
            {
                if (!reader.Read()) return null;
                token = JToken.Load(reader);
            }
            return Read(token, type ?? typeof(object));
        }

        internal object Read(JToken token, Type type)
        {
            if (token == null || token.Type == JTokenType.Null || token.Type == JTokenType.Undefined)
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }
            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null) type = underlying;

            switch (token.Type)
            {
                case JTokenType.Object:
                    return ReadObject((JObject)token, type);
                case JTokenType.Array:
                    return ReadArray((JArray)token, type);
                default:
                    return ReadScalar((JValue)token, type);
            }
        }

        private object ReadObject(JObject json, Type type)
        {
            string referenceHint = mSettings.ReferenceHintName;
            string referenceId = null;
            if (!string.IsNullOrEmpty(referenceHint) && json[referenceHint] != null)
            {
                referenceId = (string)json[referenceHint];
                bool onlyReference = json.Properties().All(p => p.Name == referenceHint || p.Name == mSettings.TypeHintName);
                if (onlyReference)
                {
                    object known;
                    if (mSettings.References.TryGetValue(referenceId, out known)) return known;
                    throw new KeyNotFoundException(string.Format("No object was read for reference {0} = {1}", referenceHint, referenceId));
                }
            }

            if (!string.IsNullOrEmpty(mSettings.TypeHintName))
            {
                JToken hint = json[mSettings.TypeHintName];
                if (hint != null && hint.Type == JTokenType.String)
                {
                    Type hinted = JsonTypeSupport.ResolveType((string)hint);
                    if (hinted == null)
                        mSettings.Log(string.Format("Type hint {0} names no known type; reading as {1}", (string)hint, type.FullName));
                    else if (!type.IsAssignableFrom(hinted))
                        mSettings.Log(string.Format("Type hint {0} is no {1}; hint ignored", (string)hint, type.FullName));
                    else
                        type = hinted;
                }
            }

            Type[] dictionaryTypes = JsonTypeSupport.DictionaryTypes(type);
            if (type == typeof(object) || dictionaryTypes != null)
            {
                return ReadDictionary(json, type, dictionaryTypes ?? new[] { typeof(string), typeof(object) });
            }

            object instance = CreateInstance(type);
            if (referenceId != null) mSettings.References[referenceId] = instance;

            var serializable = instance as IJsonSerializableObject;
            if (serializable != null)
            {
                IDictionary<string, SerializableMember> map = serializable.GetMemberMap();
                foreach (JProperty property in json.Properties())
                {
                    if (IsHint(property.Name)) continue;
                    SerializableMember member;
                    if (!map.TryGetValue(property.Name, out member))
                    {
                        mSettings.Log(string.Format("{0} has no member {1} in its member map; skipped", type.FullName, property.Name));
                        continue;
                    }
                    if (!member.CanWrite)
                    {
                        mSettings.Log(string.Format("Member {0} of {1} cannot be set; skipped", property.Name, type.FullName));
                        continue;
                    }
                    member.SetValue(ReadMember(property.Value, member.MemberType, member.IsBoundByDelegates));
                }
                return instance;
            }

            IList<JsonMemberInfo> members = JsonTypeSupport.GetMembers(type, true);
            foreach (JProperty property in json.Properties())
            {
                if (IsHint(property.Name)) continue;
                JsonMemberInfo member = members.FirstOrDefault(m => m.Name == property.Name)
                                        ?? members.FirstOrDefault(m => string.Equals(m.Name, property.Name, StringComparison.OrdinalIgnoreCase));
                if (member == null)
                {
                    mSettings.Log(string.Format("{0} has no member {1}; skipped", type.FullName, property.Name));
                    continue;
                }
                member.Set(instance, Read(property.Value, member.Type));
            }
            return instance;
        }

        /// <summary>
        /// Members bound by getter/setter delegates get JSON arrays as arrays when their declared
        /// type is List&lt;object&gt; or a list interface, as the setters of the parts cast to arrays.
        /// </summary>
        private object ReadMember(JToken token, Type memberType, bool boundByDelegates)
        {
            if (boundByDelegates && token.Type == JTokenType.Array
                && (memberType == typeof(List<object>) || JsonTypeSupport.IsListInterface(memberType)))
            {
                return Read(token, JsonTypeSupport.ElementType(memberType).MakeArrayType());
            }
            return Read(token, memberType);
        }

        private bool IsHint(string name)
        {
            return name == mSettings.TypeHintName && !string.IsNullOrEmpty(name)
                   || name == mSettings.ReferenceHintName && !string.IsNullOrEmpty(name);
        }

        private object CreateInstance(Type type)
        {
            if (type.IsInterface || type.IsAbstract)
            {
                throw new InvalidOperationException(string.Format("Cannot create an instance of {0}: the JSON carries no usable type hint", type.FullName));
            }
            if (!type.IsValueType && mSettings.ObjectFactoryFunction != null)
            {
                return mSettings.ObjectFactoryFunction(type);
            }
            return Activator.CreateInstance(type, true);
        }

        private object ReadDictionary(JObject json, Type type, Type[] keyAndValue)
        {
            IDictionary dictionary;
            if (type == typeof(object) || type.IsInterface || type.IsAbstract)
                dictionary = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(keyAndValue));
            else
                dictionary = (IDictionary)CreateInstance(type);
            foreach (JProperty property in json.Properties())
            {
                if (IsHint(property.Name)) continue;
                object key = ConvertKey(property.Name, keyAndValue[0]);
                dictionary[key] = Read(property.Value, keyAndValue[1]);
            }
            return dictionary;
        }

        private object ConvertKey(string key, Type keyType)
        {
            if (keyType == typeof(string) || keyType == typeof(object)) return key;
            return ReadScalar(new JValue(key), keyType);
        }

        private object ReadArray(JArray json, Type type)
        {
            if (type == typeof(object))
            {
                // As JsonFx does, an untyped array takes its items' type when they all share one.
                object[] items = json.Select(t => Read(t, typeof(object))).ToArray();
                Type itemType = items.Length > 0 && items[0] != null ? items[0].GetType() : null;
                if (itemType == null || items.Any(item => item == null || item.GetType() != itemType))
                    return items;
                Array typed = Array.CreateInstance(itemType, items.Length);
                Array.Copy(items, typed, items.Length);
                return typed;
            }
            if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                Array array = Array.CreateInstance(elementType, json.Count);
                for (int i = 0; i < json.Count; i++) array.SetValue(Read(json[i], elementType), i);
                return array;
            }
            Type element = JsonTypeSupport.ElementType(type);
            if (type.IsInterface || type.IsAbstract)
            {
                if (!JsonTypeSupport.IsListInterface(type))
                    throw new InvalidOperationException(string.Format("Cannot read a JSON array as {0}", type.FullName));
                type = typeof(List<>).MakeGenericType(element);
            }
            object collection = CreateInstance(type);
            var list = collection as IList;
            MethodInfo add = list == null ? type.GetMethod("Add", new[] { element }) : null;
            if (list == null && add == null)
                throw new InvalidOperationException(string.Format("Cannot read a JSON array as {0}: it has no Add({1})", type.FullName, element.Name));
            foreach (JToken item in json)
            {
                object value = Read(item, element);
                if (list != null) list.Add(value);
                else add.Invoke(collection, new[] { value });
            }
            return collection;
        }

        private object ReadScalar(JValue json, Type type)
        {
            object value = json.Value;
            if (value is BigInteger big) value = (decimal)big;
            if (type == typeof(object)) return Natural(value);
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;

            if (type == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (type.IsEnum)
            {
                if (value is string text) return Enum.Parse(type, text, true);
                return Enum.ToObject(type, Convert.ChangeType(value, Enum.GetUnderlyingType(type), CultureInfo.InvariantCulture));
            }
            if (type == typeof(Type)) return JsonTypeSupport.ResolveType(Convert.ToString(value, CultureInfo.InvariantCulture));
            if (type == typeof(char)) return Convert.ToString(value, CultureInfo.InvariantCulture)[0];
            if (type == typeof(DateTime)) return DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (type == typeof(DateTimeOffset)) return DateTimeOffset.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            if (type == typeof(TimeSpan)) return TimeSpan.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            if (type == typeof(Guid)) return Guid.Parse(Convert.ToString(value, CultureInfo.InvariantCulture));
            if (type == typeof(Uri)) return new Uri(Convert.ToString(value, CultureInfo.InvariantCulture), UriKind.RelativeOrAbsolute);
            if (type == typeof(Version)) return Version.Parse(Convert.ToString(value, CultureInfo.InvariantCulture));
            if (type.IsPrimitive || type == typeof(decimal))
            {
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            MethodInfo fromValue = JsonTypeSupport.ImplicitFrom(type);
            if (fromValue != null)
            {
                Type source = fromValue.GetParameters()[0].ParameterType;
                return fromValue.Invoke(null, new[] { ReadScalar(new JValue(value), source) });
            }
            TypeConverter converter = TypeDescriptor.GetConverter(type);
            if (converter.CanConvertFrom(typeof(string)))
            {
                return converter.ConvertFromInvariantString(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            throw new InvalidOperationException(string.Format("Cannot read the JSON value {0} as {1}", json, type.FullName));
        }

        /// <summary>
        /// A scalar read without a target type: whole numbers as int when they fit, else long.
        /// </summary>
        private static object Natural(object value)
        {
            if (value is long l && l >= int.MinValue && l <= int.MaxValue) return (int)l;
            return value;
        }
    }
}
