/*
 * Reads a stream fully into a byte array sized from its Length and disposes the stream on every
 * path.
 */
using System.IO;

namespace Dalvevio.Core.Compatibility.Networking
{
    public static class StreamExtensions
    {
        public static byte[] ReadAllBytes(this Stream self)
        {
            using (self)
            {
                var position = 0;
                var length = self.Length;
                if (length > int.MaxValue)
                {
                    throw new IOException("Stream exceeds maximum size of 2GB.");
                }

                var len = (int) length;
                var buffer = new byte[len];
                // Read may return fewer bytes than asked, so the loop repeats: a 10-byte stream
                // read as 6 then 4 fills the buffer, while a 0 before it is full throws.
                while (len > 0)
                {
                    var bytesRead = self.Read(buffer, position, len);
                    if (bytesRead == 0)
                    {
                        throw new EndOfStreamException("Unexpected end of stream encountered.");
                    }
                    position += bytesRead;
                    len -= bytesRead;
                }
                return buffer;
            }
        }
    }
}
