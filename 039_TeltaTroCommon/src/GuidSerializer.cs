using System;
using System.Linq;

namespace TeltaTro.Common
{
    /// <summary>
    /// Serializes using GUID code 200.
    /// SerializeGuid(object) creates byte array from customobject object.
    /// DeserializeGuid(byte[]) creates customobject object from serializedcustomobject byte array.
    /// </summary>
    public static class GuidSerializer
    {
        public static byte TypeCode { get { return 200; } }

        public static byte[] SerializeGuid(object customobject)
        {
            // Throws if the object is not a Guid; ToByteArray always yields 16 bytes.
            return ((Guid)customobject).ToByteArray();
        }

        public static object DeserializeGuid(byte[] serializedcustomobject)
        {
            // The Guid constructor throws unless the array is exactly 16 bytes long.
            return new Guid(serializedcustomobject);
        }
    }
}
