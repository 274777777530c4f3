// Stand-in for FullSerializer's fsJsonParser and fsJsonPrinter: JSON text to fsData and back.
// The text itself is parsed and printed by Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Numerics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FullSerializer
{
    public static class fsJsonParser
    {
        public static fsResult Parse(string input, out fsData data)
        {
            data = null;
            if (string.IsNullOrEmpty(input))
            {
                return fsResult.Fail("No input to parse");
            }
            try
            {
                using (var reader = new JsonTextReader(new StringReader(input)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double })
                {
                    JToken token = JToken.Load(reader);
                    while (reader.Read())
                    {
                        if (reader.TokenType != JsonToken.Comment)
                            return fsResult.Fail(string.Format("Unexpected content after the JSON value at line {0}, position {1}", reader.LineNumber, reader.LinePosition));
                    }
                    data = FromToken(token);
                }
                return fsResult.Success;
            }
            catch (JsonException exception)
            {
                return fsResult.Fail("Invalid JSON: " + exception.Message);
            }
        }

        /// <summary>
        /// Parses or throws with the parser's message.
        /// </summary>
        public static fsData Parse(string input)
        {
            fsData data;
            fsResult result = Parse(input, out data);
            // A failed parse throws FormatException in this stub. FullSerializer's version throws
            // a plain Exception that carries the same formatted messages.
            if (result.Failed) throw new FormatException(result.FormattedMessages);
            return data;
        }

        private static fsData FromToken(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var dictionary = new Dictionary<string, fsData>(StringComparer.Ordinal);
                    foreach (JProperty property in ((JObject)token).Properties())
                        dictionary[property.Name] = FromToken(property.Value);
                    return new fsData(dictionary);
                case JTokenType.Array:
                    var list = new List<fsData>();
                    foreach (JToken item in (JArray)token) list.Add(FromToken(item));
                    return new fsData(list);
                case JTokenType.Integer:
                    object value = ((JValue)token).Value;
                    if (value is BigInteger big)
                        return big >= long.MinValue && big <= ulong.MaxValue ? new fsData(unchecked((long)(ulong)big)) : new fsData((double)big);
                    return new fsData(Convert.ToInt64(value, CultureInfo.InvariantCulture));
                case JTokenType.Float:
                    return new fsData(Convert.ToDouble(((JValue)token).Value, CultureInfo.InvariantCulture));
                case JTokenType.Boolean:
                    return new fsData((bool)((JValue)token).Value);
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return new fsData();
                default:
                    return new fsData(Convert.ToString(((JValue)token).Value, CultureInfo.InvariantCulture));
            }
        }
    }

    public static class fsJsonPrinter
    {
        public static void CompressedJson(fsData data, TextWriter outputStream)
        {
            Print(data, outputStream, Formatting.None);
        }

        public static string CompressedJson(fsData data)
        {
            var writer = new StringWriter(CultureInfo.InvariantCulture);
            Print(data, writer, Formatting.None);
            return writer.ToString();
        }

        public static string PrettyJson(fsData data)
        {
            var writer = new StringWriter(CultureInfo.InvariantCulture);
            Print(data, writer, Formatting.Indented);
            return writer.ToString();
        }

        private static void Print(fsData data, TextWriter output, Formatting formatting)
        {
            var writer = new JsonTextWriter(output) { Formatting = formatting, CloseOutput = false, Culture = CultureInfo.InvariantCulture };
            Write(writer, data);
            writer.Flush();
        }

        private static void Write(JsonWriter writer, fsData data)
        {
            if (data == null)
            {
                writer.WriteNull();
                return;
            }
            switch (data.Type)
            {
                case fsDataType.Null: writer.WriteNull(); break;
                case fsDataType.Boolean: writer.WriteValue(data.AsBool); break;
                case fsDataType.Int64: writer.WriteValue(data.AsInt64); break;
                case fsDataType.Double: writer.WriteValue(data.AsDouble); break;
                case fsDataType.String: writer.WriteValue(data.AsString); break;
                case fsDataType.Array:
                    writer.WriteStartArray();
                    foreach (fsData item in data.AsList) Write(writer, item);
                    writer.WriteEndArray();
                    break;
                case fsDataType.Object:
                    writer.WriteStartObject();
                    foreach (KeyValuePair<string, fsData> entry in data.AsDictionary)
                    {
                        writer.WritePropertyName(entry.Key);
                        Write(writer, entry.Value);
                    }
                    writer.WriteEndObject();
                    break;
            }
        }
    }
}
