// Stand-in for the Unity engine (UnityEngine.JsonUtility): public and [SerializeField] fields to and
// from JSON, through System.Text.Json.
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>
        /// Readonly fields pass this test in this stub, so they are written out and read back in.
        /// Unity does not serialize readonly fields.
        /// </summary>
        private static bool Serialized(FieldInfo f) { return !f.IsStatic && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)); }

        private static JsonNode ToNode(object value)
        {
            if (value == null) return null;
            var t = value.GetType();
            if (t.IsPrimitive || value is string || value is decimal) return JsonValue.Create(value);
            if (t.IsEnum) return JsonValue.Create(Convert.ToInt64(value));
            if (value is Object o && !(value is ScriptableObject) && !(value is MonoBehaviour)) return new JsonObject { ["instanceID"] = o.GetInstanceID() };
            if (value is System.Collections.IList list)
            {
                var arr = new JsonArray();
                foreach (var item in list) arr.Add(ToNode(item));
                return arr;
            }
            var obj = new JsonObject();
            // In this stub, the fields of a nested plain class are written whether or not that
            // class carries [Serializable]. Unity skips fields whose class type lacks that
            // attribute.
            for (var type = t; type != null && type != typeof(object) && type != typeof(Object) && type != typeof(MonoBehaviour) && type != typeof(ScriptableObject); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f) && !obj.ContainsKey(f.Name)) obj[f.Name] = ToNode(f.GetValue(value));
            return obj;
        }

        private static object FromNode(JsonNode node, Type t, object existing)
        {
            if (node == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return node.GetValue<object>()?.ToString();
            if (t.IsEnum) return Enum.ToObject(t, node.GetValue<long>());
            if (t.IsPrimitive || t == typeof(decimal)) return node.Deserialize(t);
            if (t.IsArray && node is JsonArray ja)
            {
                var arr = Array.CreateInstance(t.GetElementType(), ja.Count);
                for (int i = 0; i < ja.Count; i++) arr.SetValue(FromNode(ja[i], t.GetElementType(), null), i);
                return arr;
            }
            if (typeof(System.Collections.IList).IsAssignableFrom(t) && t.IsGenericType && node is JsonArray jl)
            {
                var list = (System.Collections.IList)Activator.CreateInstance(t);
                foreach (var item in jl) list.Add(FromNode(item, t.GetGenericArguments()[0], null));
                return list;
            }
            if (typeof(Object).IsAssignableFrom(t) && existing == null) return null;
            var target = existing ?? Activator.CreateInstance(t, true);
            if (node is JsonObject jo)
                for (var type = t; type != null && type != typeof(object) && type != typeof(Object); type = type.BaseType)
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        // A nested value is read into the one the field holds, as the engine overwrites it.
                        if (Serialized(f) && jo.TryGetPropertyValue(f.Name, out var v)) f.SetValue(target, FromNode(v, f.FieldType, typeof(Object).IsAssignableFrom(f.FieldType) ? null : f.GetValue(target)));
            return target;
        }

        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            return ToNode(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        }
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + "'.");
            return FromNode(JsonNode.Parse(json), type, null);
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
            FromNode(JsonNode.Parse(json), objectToOverwrite.GetType(), objectToOverwrite);
        }
    }
}
