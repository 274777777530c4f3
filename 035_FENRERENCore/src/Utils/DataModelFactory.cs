using System;
using System.Collections.Generic;
using System.Reflection;

namespace FENREREN.Core.Utils
{
    /// <summary>
    /// Builds a data model from a parsed JSON object: each entry is set on the public field or
    /// writable property of the same name, converted to its type where it is a simple one (a JSON
    /// number arrives as long or double). Entries without a member are skipped; a null dictionary
    /// gives a model with default values.
    /// </summary>
    internal static class DataModelFactory
    {
        internal static T CreateDataModel<T>(Dictionary<string, object> data) where T : new()
        {
            T model = new T();
            if (data == null)
            {
                return model;
            }
            Type type = typeof(T);
            foreach (KeyValuePair<string, object> entry in data)
            {
                FieldInfo field = type.GetField(entry.Key, BindingFlags.Public | BindingFlags.Instance);
                if (field != null)
                {
                    field.SetValue(model, ConvertTo(entry.Value, field.FieldType));
                    continue;
                }
                PropertyInfo property = type.GetProperty(entry.Key, BindingFlags.Public | BindingFlags.Instance);
                if (property != null && property.CanWrite)
                {
                    property.SetValue(model, ConvertTo(entry.Value, property.PropertyType), null);
                }
            }
            return model;
        }

        private static object ConvertTo(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type.IsEnum)
            {
                return value is string ? Enum.Parse(type, (string)value) : Enum.ToObject(type, value);
            }
            return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
