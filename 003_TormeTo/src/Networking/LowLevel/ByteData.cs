using System;
using System.Text;
using TormeTo.Protocol;

namespace TormeTo.Networking.LowLevel
{
    /// <summary>
    /// A slice of a byte array handed between the protocol and the transports: the valid bytes are
    /// getSize() bytes starting at getIndex() of getData().
    /// </summary>
    public class ByteData
    {
        private byte[] data;
        private int index;
        private int size;

        /// <summary>
        /// Wraps the whole array; no copy is made.
        /// </summary>
        public ByteData(byte[] data)
            : this(data, 0, data.Length)
        {
        }

        /// <summary>
        /// Copies the first length bytes, because receive buffers are reused by the next receive.
        /// </summary>
        public ByteData(byte[] buffer, int length)
        {
            this.data = new byte[length];
            Array.Copy(buffer, 0, this.data, 0, length);
            this.index = 0;
            this.size = length;
        }

        private ByteData(byte[] data, int index, int size)
        {
            this.data = data;
            this.index = index;
            this.size = size;
        }

        /// <summary>
        /// The written part of the writer's buffer, shared with the writer.
        /// </summary>
        public static ByteData FromWriter(MessageWriter writer)
        {
            return new ByteData(writer.getBuffer(), writer.getIndex(), writer.getSize());
        }

        /// <summary>
        /// The UTF-8 bytes of the text.
        /// </summary>
        public static ByteData FromString(string text)
        {
            return new ByteData(Encoding.UTF8.GetBytes(text));
        }

        public byte[] getData()
        {
            return data;
        }

        public int getIndex()
        {
            return index;
        }

        public int getSize()
        {
            return size;
        }

        public string ToUtf8String()
        {
            return Encoding.UTF8.GetString(data, index, size);
        }
    }
}
