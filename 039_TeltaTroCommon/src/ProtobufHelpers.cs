/*
 * Extension methods on a protobuf TypeModel that turn an object into a byte array and back through
 * an in-memory stream.
 */
using System.IO;
using ProtoBuf.Meta;

namespace TeltaTro.Common
{
    public static class ProtobufHelpers
    {
        public static byte[] Serialize(this TypeModel serializer, object value)
        {
            byte[] result;
            
            using (var ms = new MemoryStream())
            {
                serializer.Serialize(ms, value);
                result = ms.ToArray();
            }

            return result;
        }
        public static T Deserialize<T>(this TypeModel serializer, byte[] bytes)
        {
            T result;

            using (var ms = new MemoryStream(bytes))
            {
                // Passing null as the existing value makes the model build a new T instead of
                // merging into an instance.
                result = (T)serializer.Deserialize(ms, null, typeof(T));
            }

            return result;
        }


    }
}
