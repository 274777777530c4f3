// Stand-in for FullSerializer's fsSerializer: turns object graphs into fsData and back. A value
// whose runtime type differs from the type it is stored as carries "$type" (objects inline, other
// data wrapped with "$content"); an object met twice is written once with "$id" and then as
// {"$ref": id}; types marked [fsObject(Converter = ...)] go through their converter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace FullSerializer
{
    public class fsSerializer
    {
        private const string TypeKey = "$type";
        private const string ContentKey = "$content";
        private const string IdKey = "$id";
        private const string RefKey = "$ref";

        private readonly Dictionary<Type, fsConverter> mConverters = new Dictionary<Type, fsConverter>();
        private readonly Dictionary<object, fsData> mWritten = new Dictionary<object, fsData>(ReferenceEqualityComparer.Instance);
        private readonly Dictionary<string, object> mRead = new Dictionary<string, object>(StringComparer.Ordinal);
        private int mNextId;
        private int mDepth;

        public fsResult TrySerialize<T>(T instance, out fsData data)
        {
            return TrySerialize(typeof(T), instance, out data);
        }

        public fsResult TrySerialize(Type storageType, object instance, out fsData data)
        {
            if (mDepth == 0)
            {
                mWritten.Clear();
                mNextId = 0;
            }
            mDepth++;
            try
            {
                return Serialize(storageType ?? typeof(object), instance, out data);
            }
            catch (Exception exception)
            {
                data = new fsData();
                return fsResult.Fail(string.Format("Serializing {0} failed: {1}", instance == null ? "null" : instance.GetType().FullName, exception.Message));
            }
            finally
            {
                mDepth--;
            }
        }

        public fsResult TryDeserialize<T>(fsData data, ref T instance)
        {
            object value = instance;
            fsResult result = TryDeserialize(data, typeof(T), ref value);
            if (result.Succeeded) instance = value == null ? default(T) : (T)value;
            return result;
        }

        public fsResult TryDeserialize(fsData data, Type storageType, ref object instance)
        {
            if (mDepth == 0) mRead.Clear();
            mDepth++;
            try
            {
                return Deserialize(data, storageType ?? typeof(object), ref instance);
            }
            catch (Exception exception)
            {
                return fsResult.Fail(string.Format("Deserializing {0} failed: {1}", storageType, exception.Message));
            }
            finally
            {
                mDepth--;
            }
        }

        private fsConverter GetConverter(Type converterType)
        {
            fsConverter converter;
            if (!mConverters.TryGetValue(converterType, out converter))
            {
                converter = (fsConverter)Activator.CreateInstance(converterType, true);
                converter.Serializer = this;
                mConverters.Add(converterType, converter);
            }
            return converter;
        }

        #region Serialize

        /// <summary>
        /// No serialization callbacks run anywhere in this stub. FullSerializer's default
        /// processors call fsISerializationCallbacks and Unity's ISerializationCallbackReceiver
        /// hooks before serializing and after deserializing.
        /// </summary>
        private fsResult Serialize(Type storageType, object instance, out fsData data)
        {
            if (instance == null)
            {
                data = new fsData();
                return fsResult.Success;
            }
            Type type = instance.GetType();
            fsResult result = fsResult.Success;
            bool isMemberObject = false;

            Type converterType = fsMetaType.ConverterType(type);
            if (converterType != null)
            {
                result = GetConverter(converterType).TrySerialize(instance, out data, type);
                if (data == null) data = new fsData();
            }
            else if (TrySerializeScalar(instance, out data))
            {
            }
            else if (instance is IDictionary dictionary && !fsMetaType.IgnoresEnumerable(type))
            {
                Type[] keyAndValue = fsMetaType.DictionaryTypes(type);
                data = SerializeDictionary(dictionary, keyAndValue[0], keyAndValue[1], result);
            }
            else if (instance is IEnumerable enumerable && !fsMetaType.IgnoresEnumerable(type))
            {
                Type elementType = fsMetaType.ElementType(type);
                var list = new List<fsData>();
                foreach (object item in enumerable)
                {
                    fsData itemData;
                    result.Merge(Serialize(elementType, item, out itemData));
                    list.Add(itemData);
                }
                data = new fsData(list);
            }
            else
            {
                if (!type.IsValueType)
                {
                    fsData earlier;
                    if (mWritten.TryGetValue(instance, out earlier))
                    {
                        Dictionary<string, fsData> earlierMembers = earlier.AsDictionary;
                        fsData id;
                        if (!earlierMembers.TryGetValue(IdKey, out id))
                        {
                            id = new fsData((mNextId++).ToString(CultureInfo.InvariantCulture));
                            earlierMembers[IdKey] = id;
                        }
                        data = new fsData(new Dictionary<string, fsData> { { RefKey, id } });
                        return result;
                    }
                }
                var members = new Dictionary<string, fsData>(StringComparer.Ordinal);
                data = new fsData(members);
                if (!type.IsValueType) mWritten.Add(instance, data);
                isMemberObject = true;
                foreach (fsMember member in fsMetaType.GetMembers(type))
                {
                    fsData memberData;
                    fsResult memberResult = Serialize(member.Type, member.Get(instance), out memberData);
                    if (memberResult.Failed) memberResult.AddMessage(string.Format("in member {0} of {1}", member.Name, type.FullName));
                    result.Merge(memberResult);
                    members[member.Name] = memberData;
                }
            }

            if (NeedsType(storageType, type))
            {
                if (isMemberObject)
                {
                    // The type goes first so that a reader sees it before the members.
                    var withType = new Dictionary<string, fsData>(StringComparer.Ordinal) { { TypeKey, new fsData(fsMetaType.NameOf(type)) } };
                    foreach (KeyValuePair<string, fsData> entry in data.AsDictionary) withType[entry.Key] = entry.Value;
                    data.AsDictionary.Clear();
                    foreach (KeyValuePair<string, fsData> entry in withType) data.AsDictionary[entry.Key] = entry.Value;
                }
                else
                {
                    data = new fsData(new Dictionary<string, fsData>(StringComparer.Ordinal)
                    {
                        { TypeKey, new fsData(fsMetaType.NameOf(type)) },
                        { ContentKey, data }
                    });
                }
            }
            return result;
        }

        /// <summary>
        /// A value needs its type written when it is stored as another type, unless reading the
        /// plain data back gives that type anyway.
        /// </summary>
        private static bool NeedsType(Type storageType, Type type)
        {
            if (storageType == type || Nullable.GetUnderlyingType(storageType) == type) return false;
            return !(type == typeof(string) || type == typeof(bool) || type == typeof(long) || type == typeof(double));
        }

        private fsData SerializeDictionary(IDictionary dictionary, Type keyType, Type valueType, fsResult result)
        {
            bool keysAsText = keyType == typeof(string) || keyType.IsPrimitive || keyType.IsEnum || keyType == typeof(Type) || keyType == typeof(Guid);
            if (keysAsText)
            {
                var entries = new Dictionary<string, fsData>(StringComparer.Ordinal);
                foreach (DictionaryEntry entry in dictionary)
                {
                    fsData value;
                    result.Merge(Serialize(valueType, entry.Value, out value));
                    entries[KeyToText(entry.Key)] = value;
                }
                return new fsData(entries);
            }
            var pairs = new List<fsData>();
            foreach (DictionaryEntry entry in dictionary)
            {
                fsData key, value;
                result.Merge(Serialize(keyType, entry.Key, out key));
                result.Merge(Serialize(valueType, entry.Value, out value));
                pairs.Add(new fsData(new Dictionary<string, fsData>(StringComparer.Ordinal) { { "Key", key }, { "Value", value } }));
            }
            return new fsData(pairs);
        }

        private static string KeyToText(object key)
        {
            var type = key as Type;
            if (type != null) return fsMetaType.NameOf(type);
            return Convert.ToString(key, CultureInfo.InvariantCulture);
        }

        private static bool TrySerializeScalar(object value, out fsData data)
        {
            switch (value)
            {
                case string s: data = new fsData(s); return true;
                case char c: data = new fsData(c.ToString()); return true;
                case bool b: data = new fsData(b); return true;
                case Enum e: data = new fsData(e.ToString()); return true;
                case sbyte _: case byte _: case short _: case ushort _: case int _: case uint _: case long _:
                    data = new fsData(Convert.ToInt64(value, CultureInfo.InvariantCulture)); return true;
                case ulong ul: data = new fsData(unchecked((long)ul)); return true;
                // Through the shortest text of the float, so 0.1f is written as 0.1.
                case float f: data = new fsData(double.Parse(f.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)); return true;
                case double d: data = new fsData(d); return true;
                case decimal m: data = new fsData((double)m); return true;
                case DateTime dt: data = new fsData(dt.ToString("o", CultureInfo.InvariantCulture)); return true;
                case DateTimeOffset dto: data = new fsData(dto.ToString("o", CultureInfo.InvariantCulture)); return true;
                case TimeSpan ts: data = new fsData(ts.ToString("c", CultureInfo.InvariantCulture)); return true;
                case Guid g: data = new fsData(g.ToString()); return true;
                case Type t: data = new fsData(fsMetaType.NameOf(t)); return true;
            }
            data = null;
            return false;
        }

        #endregion

        #region Deserialize

        private fsResult Deserialize(fsData data, Type storageType, ref object instance)
        {
            if (data == null || data.IsNull)
            {
                instance = storageType.IsValueType && Nullable.GetUnderlyingType(storageType) == null ? Activator.CreateInstance(storageType) : null;
                return fsResult.Success;
            }
            Type type = storageType;
            if (data.IsDictionary)
            {
                Dictionary<string, fsData> entries = data.AsDictionary;
                fsData reference;
                if (entries.TryGetValue(RefKey, out reference))
                {
                    object known;
                    if (reference.Type == fsDataType.String && mRead.TryGetValue(reference.AsString, out known))
                    {
                        instance = known;
                        return fsResult.Success;
                    }
                    return fsResult.Fail("No object was read for reference " + reference);
                }
                fsData typeName;
                if (entries.TryGetValue(TypeKey, out typeName) && typeName.Type == fsDataType.String)
                {
                    Type named = fsMetaType.ResolveType(typeName.AsString);
                    if (named == null) return fsResult.Fail("Unknown type " + typeName.AsString);
                    if (!storageType.IsAssignableFrom(named) && Nullable.GetUnderlyingType(storageType) != named)
                        return fsResult.Fail(string.Format("Type {0} in the data is no {1}", named.FullName, storageType.FullName));
                    type = named;
                    fsData content;
                    if (entries.TryGetValue(ContentKey, out content)) data = content;
                }
            }
            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null) type = underlying;
            if (instance != null && !type.IsInstanceOfType(instance)) instance = null;

            if (type == typeof(object))
            {
                instance = Natural(data);
                return fsResult.Success;
            }

            Type converterType = fsMetaType.ConverterType(type);
            if (converterType != null)
            {
                fsConverter converter = GetConverter(converterType);
                if (instance == null) instance = converter.CreateInstance(data, type);
                return converter.TryDeserialize(data, ref instance, type);
            }

            object scalar;
            fsResult scalarResult;
            if (TryDeserializeScalar(data, type, out scalar, out scalarResult))
            {
                if (scalarResult.Succeeded) instance = scalar;
                return scalarResult;
            }

            Type[] keyAndValue = fsMetaType.DictionaryTypes(type);
            if (keyAndValue != null && !fsMetaType.IgnoresEnumerable(type))
            {
                return DeserializeDictionary(data, type, keyAndValue, ref instance);
            }
            if (typeof(IEnumerable).IsAssignableFrom(type) && !fsMetaType.IgnoresEnumerable(type))
            {
                return DeserializeList(data, type, ref instance);
            }
            return DeserializeMembers(data, type, ref instance);
        }

        private fsResult DeserializeMembers(fsData data, Type type, ref object instance)
        {
            if (!data.IsDictionary) return fsResult.Fail(string.Format("Expected an object for {0} but got {1}", type.FullName, data.Type));
            Dictionary<string, fsData> entries = data.AsDictionary;
            if (instance == null) instance = fsMetaType.CreateInstance(type);
            fsData id;
            if (entries.TryGetValue(IdKey, out id) && id.Type == fsDataType.String) mRead[id.AsString] = instance;

            fsResult result = fsResult.Success;
            foreach (fsMember member in fsMetaType.GetMembers(type))
            {
                fsData memberData;
                if (!entries.TryGetValue(member.Name, out memberData)) continue;
                // Read into the member's present value, so what the data leaves out keeps its value.
                object value = member.Get(instance);
                fsResult memberResult = Deserialize(memberData, member.Type, ref value);
                if (memberResult.Failed)
                {
                    memberResult.AddMessage(string.Format("in member {0} of {1}", member.Name, type.FullName));
                    result.Merge(memberResult);
                    continue;
                }
                result.AddMessages(memberResult);
                member.Set(instance, value);
            }
            return result;
        }

        private fsResult DeserializeDictionary(fsData data, Type type, Type[] keyAndValue, ref object instance)
        {
            IDictionary dictionary = instance as IDictionary;
            if (dictionary == null)
            {
                Type concrete = type.IsInterface || type.IsAbstract ? typeof(Dictionary<,>).MakeGenericType(keyAndValue) : type;
                dictionary = (IDictionary)fsMetaType.CreateInstance(concrete);
            }
            else
            {
                dictionary.Clear();
            }
            fsResult result = fsResult.Success;
            if (data.IsDictionary)
            {
                foreach (KeyValuePair<string, fsData> entry in data.AsDictionary)
                {
                    object value = null;
                    fsResult valueResult = Deserialize(entry.Value, keyAndValue[1], ref value);
                    result.Merge(valueResult);
                    if (valueResult.Succeeded) dictionary[TextToKey(entry.Key, keyAndValue[0])] = value;
                }
            }
            else if (data.IsList)
            {
                foreach (fsData pair in data.AsList)
                {
                    if (!pair.IsDictionary) return fsResult.Fail("Expected Key/Value objects in the list of " + type.FullName);
                    fsData keyData, valueData;
                    pair.AsDictionary.TryGetValue("Key", out keyData);
                    pair.AsDictionary.TryGetValue("Value", out valueData);
                    object key = null, value = null;
                    fsResult keyResult = Deserialize(keyData, keyAndValue[0], ref key);
                    fsResult valueResult = Deserialize(valueData, keyAndValue[1], ref value);
                    result.Merge(keyResult).Merge(valueResult);
                    if (keyResult.Succeeded && valueResult.Succeeded && key != null) dictionary[key] = value;
                }
            }
            else
            {
                return fsResult.Fail(string.Format("Expected an object or list for {0} but got {1}", type.FullName, data.Type));
            }
            instance = dictionary;
            return result;
        }

        private fsResult DeserializeList(fsData data, Type type, ref object instance)
        {
            if (!data.IsList) return fsResult.Fail(string.Format("Expected a list for {0} but got {1}", type.FullName, data.Type));
            Type elementType = fsMetaType.ElementType(type);
            List<fsData> items = data.AsList;
            fsResult result = fsResult.Success;
            var values = new List<object>(items.Count);
            foreach (fsData item in items)
            {
                object value = null;
                fsResult itemResult = Deserialize(item, elementType, ref value);
                result.Merge(itemResult);
                values.Add(value);
            }

            if (type.IsArray)
            {
                Array array = Array.CreateInstance(elementType, values.Count);
                for (int i = 0; i < values.Count; i++) array.SetValue(values[i], i);
                instance = array;
                return result;
            }
            object collection = instance;
            if (collection == null)
            {
                Type concrete = type;
                if (type.IsInterface || type.IsAbstract)
                {
                    if (!fsMetaType.IsListInterface(type)) return fsResult.Fail("Cannot make a list of type " + type.FullName);
                    concrete = typeof(List<>).MakeGenericType(elementType);
                }
                collection = fsMetaType.CreateInstance(concrete);
            }
            var list = collection as IList;
            MethodInfo add = list == null ? collection.GetType().GetMethod("Add", new[] { elementType }) : null;
            if (list == null && add == null) return fsResult.Fail(string.Format("{0} has no Add({1})", type.FullName, elementType.Name));
            if (list != null) list.Clear();
            else
            {
                MethodInfo clear = collection.GetType().GetMethod("Clear", Type.EmptyTypes);
                if (clear != null) clear.Invoke(collection, null);
            }
            foreach (object value in values)
            {
                if (list != null) list.Add(value);
                else add.Invoke(collection, new[] { value });
            }
            instance = collection;
            return result;
        }

        private static object TextToKey(string text, Type keyType)
        {
            if (keyType == typeof(string) || keyType == typeof(object)) return text;
            if (keyType.IsEnum) return Enum.Parse(keyType, text, true);
            if (keyType == typeof(Type)) return fsMetaType.ResolveType(text);
            if (keyType == typeof(Guid)) return Guid.Parse(text);
            return Convert.ChangeType(text, keyType, CultureInfo.InvariantCulture);
        }

        private static bool TryDeserializeScalar(fsData data, Type type, out object value, out fsResult result)
        {
            value = null;
            result = fsResult.Success;
            bool isNumber = data.Type == fsDataType.Int64 || data.Type == fsDataType.Double;
            try
            {
                if (type == typeof(string))
                {
                    if (data.Type == fsDataType.String) value = data.AsString;
                    else result = fsResult.Fail("Expected a string but got " + data.Type);
                    return true;
                }
                if (type == typeof(bool))
                {
                    if (data.Type == fsDataType.Boolean) value = data.AsBool;
                    else result = fsResult.Fail("Expected a bool but got " + data.Type);
                    return true;
                }
                if (type.IsEnum)
                {
                    if (data.Type == fsDataType.String) value = Enum.Parse(type, data.AsString, true);
                    else if (data.Type == fsDataType.Int64) value = Enum.ToObject(type, data.AsInt64);
                    else result = fsResult.Fail("Expected an enum name but got " + data.Type);
                    return true;
                }
                if (type == typeof(ulong) && data.Type == fsDataType.Int64)
                {
                    value = unchecked((ulong)data.AsInt64);
                    return true;
                }
                if (type.IsPrimitive && type != typeof(char) || type == typeof(decimal))
                {
                    if (isNumber) value = Convert.ChangeType(data.ScalarValue, type, CultureInfo.InvariantCulture);
                    else result = fsResult.Fail(string.Format("Expected a number for {0} but got {1}", type.Name, data.Type));
                    return true;
                }
                if (type == typeof(char) || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan)
                    || type == typeof(Guid) || type == typeof(Type))
                {
                    if (data.Type != fsDataType.String)
                    {
                        result = fsResult.Fail(string.Format("Expected a string for {0} but got {1}", type.Name, data.Type));
                        return true;
                    }
                    string text = data.AsString;
                    if (type == typeof(char)) value = text[0];
                    else if (type == typeof(DateTime)) value = DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                    else if (type == typeof(DateTimeOffset)) value = DateTimeOffset.Parse(text, CultureInfo.InvariantCulture);
                    else if (type == typeof(TimeSpan)) value = TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                    else if (type == typeof(Guid)) value = Guid.Parse(text);
                    else
                    {
                        value = fsMetaType.ResolveType(text);
                        if (value == null) result = fsResult.Fail("Unknown type " + text);
                    }
                    return true;
                }
            }
            catch (Exception exception) when (exception is FormatException || exception is OverflowException || exception is ArgumentException)
            {
                result = fsResult.Fail(string.Format("Cannot read {0} as {1}: {2}", data, type.Name, exception.Message));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Data read with no type: numbers as long or double, lists and objects as
        /// List&lt;object&gt; and Dictionary&lt;string, object&gt;.
        /// </summary>
        private object Natural(fsData data)
        {
            switch (data.Type)
            {
                case fsDataType.Array:
                    return data.AsList.Select(Natural).ToList();
                case fsDataType.Object:
                    return data.AsDictionary.ToDictionary(e => e.Key, e => Natural(e.Value));
                default:
                    return data.ScalarValue;
            }
        }

        #endregion
    }
}
