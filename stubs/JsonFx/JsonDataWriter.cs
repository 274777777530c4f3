// Stand-in for the JsonFx fork's JsonDataWriter: writes an object graph as JSON. Objects that
// implement IJsonSerializableObject are written from their member map, other classes from their
// public read/write properties and fields; IEnumerable types are arrays unless marked
// JsonIgnoreIEnumerable; dictionaries are objects. The printing is done by Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace JsonFx.Json
{
    /// <summary>
    /// Serialize hands the whole graph to a fresh WriteState. Its Write method recurses with a
    /// depth count that is checked against MaxDepth before any non-scalar is written. Reference ids
    /// are numbered from 1 in the order objects are first opened, and they last only for that one
    /// call. When an object that was already written appears again, it is written as an object
    /// holding only the reference hint. Dictionaries and arrays never get type or reference hints.
    /// </summary>
    public class JsonDataWriter
    {
        private readonly JsonWriterSettings mSettings;

        public JsonDataWriter(JsonWriterSettings settings)
        {
            mSettings = settings ?? new JsonWriterSettings();
        }

        public JsonWriterSettings Settings { get { return mSettings; } }

        public void Serialize(TextWriter output, object data)
        {
            if (output == null) throw new ArgumentNullException("output");
            var writer = new JsonTextWriter(output)
            {
                Formatting = mSettings.PrettyPrint ? Formatting.Indented : Formatting.None,
                CloseOutput = false,
                Culture = CultureInfo.InvariantCulture
            };
            var state = new WriteState(mSettings);
            state.Write(writer, data, 0);
            writer.Flush();
        }

        private sealed class WriteState
        {
            private readonly JsonWriterSettings mSettings;
            private readonly Dictionary<object, string> mReferenceIds = new Dictionary<object, string>(ReferenceEqualityComparer.Instance);

            public WriteState(JsonWriterSettings settings)
            {
                mSettings = settings;
            }

            private bool UsesReferences { get { return !string.IsNullOrEmpty(mSettings.ReferenceHintName); } }

            public void Write(JsonWriter writer, object value, int depth)
            {
                if (value == null)
                {
                    writer.WriteNull();
                    return;
                }
                if (WriteScalar(writer, value)) return;

                if (depth >= mSettings.MaxDepth)
                {
                    throw new InvalidOperationException(string.Format("The maximum depth of {0} was exceeded while writing {1}; the graph may hold a cycle.", mSettings.MaxDepth, value.GetType().FullName));
                }

                Type type = value.GetType();
                MethodInfo toValue = type.IsValueType ? JsonTypeSupport.ImplicitTo(type) : null;
                if (toValue != null)
                {
                    Write(writer, toValue.Invoke(null, new[] { value }), depth);
                    return;
                }

                var serializable = value as IJsonSerializableObject;
                if (serializable != null)
                {
                    if (!BeginObject(writer, value)) return;
                    foreach (KeyValuePair<string, SerializableMember> entry in serializable.GetMemberMap())
                    {
                        writer.WritePropertyName(entry.Key);
                        Write(writer, entry.Value.GetValue(), depth + 1);
                    }
                    writer.WriteEndObject();
                    return;
                }

                var dictionary = value as IDictionary;
                if (dictionary != null)
                {
                    writer.WriteStartObject();
                    foreach (DictionaryEntry entry in dictionary)
                    {
                        writer.WritePropertyName(KeyToString(entry.Key));
                        Write(writer, entry.Value, depth + 1);
                    }
                    writer.WriteEndObject();
                    return;
                }

                var enumerable = value as IEnumerable;
                if (enumerable != null && !JsonTypeSupport.IgnoresEnumerable(type))
                {
                    writer.WriteStartArray();
                    foreach (object item in enumerable)
                    {
                        Write(writer, item, depth + 1);
                    }
                    writer.WriteEndArray();
                    return;
                }

                if (!BeginObject(writer, value)) return;
                foreach (JsonMemberInfo member in JsonTypeSupport.GetMembers(type, mSettings.UseXmlSerializationAttributes))
                {
                    writer.WritePropertyName(member.Name);
                    Write(writer, member.Get(value), depth + 1);
                }
                writer.WriteEndObject();
            }

            /// <summary>
            /// Opens an object with its type and reference hints; false when the object was written
            /// before and only a reference to it went out.
            /// </summary>
            private bool BeginObject(JsonWriter writer, object value)
            {
                writer.WriteStartObject();
                string id = null;
                if (UsesReferences && !value.GetType().IsValueType)
                {
                    if (mReferenceIds.TryGetValue(value, out id))
                    {
                        writer.WritePropertyName(mSettings.ReferenceHintName);
                        writer.WriteValue(id);
                        writer.WriteEndObject();
                        return false;
                    }
                    id = (mReferenceIds.Count + 1).ToString(CultureInfo.InvariantCulture);
                    mReferenceIds.Add(value, id);
                }
                if (!string.IsNullOrEmpty(mSettings.TypeHintName))
                {
                    writer.WritePropertyName(mSettings.TypeHintName);
                    writer.WriteValue(JsonTypeSupport.TypeHint(value.GetType()));
                }
                if (id != null)
                {
                    writer.WritePropertyName(mSettings.ReferenceHintName);
                    writer.WriteValue(id);
                }
                return true;
            }

            private static string KeyToString(object key)
            {
                if (key == null) return string.Empty;
                Type type = key.GetType();
                if (type.IsValueType && !type.IsPrimitive && !type.IsEnum)
                {
                    MethodInfo toValue = JsonTypeSupport.ImplicitTo(type);
                    if (toValue != null) key = toValue.Invoke(null, new[] { key });
                }
                var type2 = key as Type;
                if (type2 != null) return JsonTypeSupport.TypeHint(type2);
                return Convert.ToString(key, CultureInfo.InvariantCulture);
            }

            private static bool WriteScalar(JsonWriter writer, object value)
            {
                switch (value)
                {
                    case string s: writer.WriteValue(s); return true;
                    case bool b: writer.WriteValue(b); return true;
                    case char c: writer.WriteValue(c.ToString()); return true;
                    case Enum e: writer.WriteValue(e.ToString()); return true;
                    case int i: writer.WriteValue(i); return true;
                    case long l: writer.WriteValue(l); return true;
                    case ulong ul: writer.WriteValue(ul); return true;
                    case uint ui: writer.WriteValue(ui); return true;
                    case short sh: writer.WriteValue(sh); return true;
                    case ushort us: writer.WriteValue(us); return true;
                    case byte by: writer.WriteValue(by); return true;
                    case sbyte sb: writer.WriteValue(sb); return true;
                    case float f: writer.WriteValue(f); return true;
                    case double d: writer.WriteValue(d); return true;
                    case decimal m: writer.WriteValue(m); return true;
                    case DateTime dt: writer.WriteValue(dt.ToString("o", CultureInfo.InvariantCulture)); return true;
                    case DateTimeOffset dto: writer.WriteValue(dto.ToString("o", CultureInfo.InvariantCulture)); return true;
                    case TimeSpan ts: writer.WriteValue(ts.ToString("c", CultureInfo.InvariantCulture)); return true;
                    case Guid g: writer.WriteValue(g.ToString()); return true;
                    case Uri u: writer.WriteValue(u.OriginalString); return true;
                    case Version v: writer.WriteValue(v.ToString()); return true;
                    case Type t: writer.WriteValue(JsonTypeSupport.TypeHint(t)); return true;
                }
                return false;
            }
        }
    }
}
