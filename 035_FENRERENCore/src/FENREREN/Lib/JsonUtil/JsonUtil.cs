using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using FENREREN.Lib.MiniJSON;

namespace FENREREN.Lib.JsonUtil
{
    /// <summary>
    /// JSON for data models on top of MiniJSON: Serialize also writes objects of the SDK's own
    /// classes, as JSON objects of their public fields and readable properties (CacheModel in the
    /// file cache, for example); Deserialize reads a JSON object into a dictionary.
    /// </summary>
    public static class JsonUtil
    {
        public static string Serialize(object obj)
        {
            return Json.Serialize(ToPlain(obj));
        }

        /// <summary>
        /// Null for text that is not a JSON object.
        /// </summary>
        public static Dictionary<string, object> Deserialize(string json)
        {
            return Json.Deserialize(json) as Dictionary<string, object>;
        }

        private static object ToPlain(object value)
        {
            if (value == null || value is string || value is Enum || value.GetType().IsPrimitive || value is decimal)
            {
                return value;
            }
            if (value is IDictionary)
            {
                Dictionary<string, object> table = new Dictionary<string, object>();
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    table[entry.Key.ToString()] = ToPlain(entry.Value);
                }
                return table;
            }
            if (value is IEnumerable)
            {
                List<object> array = new List<object>();
                foreach (object item in (IEnumerable)value)
                {
                    array.Add(ToPlain(item));
                }
                return array;
            }

            Dictionary<string, object> members = new Dictionary<string, object>();
            foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                members[field.Name] = ToPlain(field.GetValue(value));
            }
            foreach (PropertyInfo property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    members[property.Name] = ToPlain(property.GetValue(value, null));
                }
            }
            return members;
        }
    }
}
