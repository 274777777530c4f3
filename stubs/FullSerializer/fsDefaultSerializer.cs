// Stand-in for the fork's fsDefaultSerializer (FullSerializer namespace, declared nowhere in the
// parts): one-call string helpers over fsSerializer, fsJsonParser and fsJsonPrinter. They throw
// when the value cannot be written or the text not read.
using System;

namespace FullSerializer
{
    public static class fsDefaultSerializer
    {
        public static string Serialize(Type type, object value)
        {
            return fsJsonPrinter.PrettyJson(ToData(type, value));
        }

        public static string SerializeCompressed(object value)
        {
            return SerializeCompressed(typeof(object), value);
        }

        public static string SerializeCompressed(Type type, object value)
        {
            return fsJsonPrinter.CompressedJson(ToData(type, value));
        }

        public static object Deserialize(Type type, string serializedState)
        {
            fsData data = fsJsonParser.Parse(serializedState);
            object deserialized = null;
            fsResult result = new fsSerializer().TryDeserialize(data, type, ref deserialized);
            if (result.Failed) throw new InvalidOperationException(result.FormattedMessages);
            return deserialized;
        }

        private static fsData ToData(Type type, object value)
        {
            fsData data;
            fsResult result = new fsSerializer().TrySerialize(type, value, out data);
            if (result.Failed) throw new InvalidOperationException(result.FormattedMessages);
            return data;
        }
    }
}
