/*
 * Converts between JSON text and plain .NET containers. Deserialize parses with System.Text.Json's
 * JsonDocument and copies the tree into dictionaries, lists and primitives through the recursive
 * ToValue, so nothing returned refers to the disposed document. Serialize walks an object graph
 * with the recursive WriteValue, choosing a JSON form by runtime type. Strings go through
 * WriteString, which escapes quotes, backslashes and control characters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace FENREREN.Lib.MiniJSON
{
    /// <summary>
    /// Reads and writes JSON as plain containers: an object is a Dictionary&lt;string, object&gt;, an
    /// array a List&lt;object&gt;, a whole number a long, any other number a double, and true,
    /// false and null are bool and null. Deserialize returns null for text that is not JSON.
    /// </summary>
    public static class Json
    {
        /// <summary>
        /// Null input yields null, and so do invalid text and the literal null, so a null result
        /// does not tell a JSON null from a failure.
        /// </summary>
        public static object Deserialize(string json)
        {
            if (json == null)
            {
                return null;
            }
            try
            {
                // The document is disposed before returning; ToValue has already copied every
                // value out of it.
                using (JsonDocument document = JsonDocument.Parse(json))
                {
                    return ToValue(document.RootElement);
                }
            }
            catch (JsonException)
            {
                // Malformed text, such as a trailing comma or an unclosed brace, makes
                // JsonDocument.Parse throw a JsonException, which becomes null here.
                return null;
            }
        }

        private static object ToValue(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> table = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        // A repeated name keeps the last value.
                        table[property.Name] = ToValue(property.Value);
                    }
                    return table;
                case JsonValueKind.Array:
                    List<object> array = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        array.Add(ToValue(item));
                    }
                    return array;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    // "12" yields 12L, while "12.5" and whole numbers too large for a long yield
                    // doubles, so callers must handle both types.
                    long whole;
                    if (element.TryGetInt64(out whole))
                    {
                        return whole;
                    }
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                // JSON null, and any other kind, becomes null.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Dictionaries become objects (keys by ToString), other collections arrays, enums and
        /// any other object their ToString as a string.
        /// </summary>
        public static string Serialize(object obj)
        {
            StringBuilder builder = new StringBuilder();
            WriteValue(builder, obj);
            return builder.ToString();
        }

        /// <summary>
        /// The order of the tests matters. Strings are tested before IEnumerable, since a string is
        /// a sequence of chars and would otherwise be written as an array. IDictionary is tested
        /// before IEnumerable, since a dictionary is also enumerable. Nested containers recurse, so
        /// the output mirrors the depth of the graph.
        /// </summary>
        private static void WriteValue(StringBuilder builder, object value)
        {
            if (value == null)
            {
                builder.Append("null");
            }
            else if (value is string || value is char || value is Enum)
            {
                // A char 'x' and an enum value Red are both written as quoted text, "x" and "Red".
                WriteString(builder, value.ToString());
            }
            else if (value is bool)
            {
                builder.Append((bool)value ? "true" : "false");
            }
            else if (value is IDictionary)
            {
                IDictionary table = (IDictionary)value;
                builder.Append('{');
                bool first = true;
                foreach (DictionaryEntry entry in table)
                {
                    if (!first)
                    {
                        builder.Append(',');
                    }
                    // Keys are converted with ToString, so a key 1 and a key "1" both become "1".
                    // Entries appear in the dictionary's enumeration order.
                    WriteString(builder, entry.Key.ToString());
                    builder.Append(':');
                    WriteValue(builder, entry.Value);
                    first = false;
                }
                builder.Append('}');
            }
            else if (value is IEnumerable)
            {
                builder.Append('[');
                bool first = true;
                foreach (object item in (IEnumerable)value)
                {
                    if (!first)
                    {
                        builder.Append(',');
                    }
                    WriteValue(builder, item);
                    first = false;
                }
                builder.Append(']');
            }
            else if (value is float || value is double || value is decimal)
            {
                // "R" with the invariant culture writes a period as the decimal separator whatever
                // the current culture, and gives enough digits to read back the same double. A
                // float is widened to double first, so 0.1f is written with the extra digits of
                // its double value.
                builder.Append(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
            }
            else if (value is sbyte || value is byte || value is short || value is ushort || value is int
                     || value is uint || value is long || value is ulong)
            {
                // Integers are written unquoted in invariant form, so -5 becomes -5.
                builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            else
            {
                // Any other object falls back to its ToString, written as a quoted string.
                WriteString(builder, value.ToString());
            }
        }

        private static void WriteString(StringBuilder builder, string text)
        {
            builder.Append('"');
            foreach (char c in text)
            {
                switch (c)
                {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\b': builder.Append("\\b"); break;
                    case '\f': builder.Append("\\f"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            builder.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            builder.Append(c);
                        }
                        break;
                }
            }
            builder.Append('"');
        }
    }
}
