using System;
using System.Linq;

namespace TeltaTro.Common
{
    /// <summary>
    /// Serializes using GUID code 200.
    /// SerializeGuid(object) creates a byte array from a Guid.
    /// DeserializeGuid(byte[]) creates a Guid from its byte array.
    /// </summary>
    public static class GuidSerializer
    {
        public static byte TypeCode { get { return 200; } }

        public static byte[] SerializeGuid(object guid)
        {
            // Throws if the object is not a Guid; ToByteArray always yields 16 bytes.
            return ((Guid)guid).ToByteArray();
        }

        public static object DeserializeGuid(byte[] bytes)
        {
            // The Guid constructor throws unless the array is exactly 16 bytes long.
            return new Guid(bytes);
        }
    }
}
