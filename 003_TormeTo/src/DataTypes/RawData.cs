/*
 * Holds a message's bytes in a MemoryStream together with ids for the event and for the sending
 * server and client. Streams built from a byte array, or through copy, are writable and expose
 * their buffer, but they cannot grow. getBytes() returns the whole buffer, which can be longer
 * than getSize(), while toBytes() returns exactly getSize() bytes.
 */
using System;
using System.IO;

namespace TormeTo.DataTypes {
    public class RawData {
        private MemoryStream stream;
        public String DebugInfo = null;

        public RawData() {
            this.stream = new MemoryStream();
        }

        public RawData(byte[] p) {
            this.stream = new MemoryStream(p, 0, p.Length, true, true);
            stream.Position = 0;
        }

        /// <summary>
        /// Takes a snapshot through ToArray, so later writes to b never reach this RawData; the
        /// previous stream is dropped.
        /// </summary>
        public void copy( MemoryStream b ) {
            this.stream = new MemoryStream(b.ToArray(),0,(int)b.Length,true,true);
            stream.Position = 0;
        }

        public int getSize() {
            return (int)this.stream.Length;
        }

        public MemoryStream getData() {
            return this.stream;
        }

        public byte[] toBytes() {
            return this.stream.ToArray();
        }

        public byte[] getBytes() {
            return this.stream.GetBuffer();
        }

        public long EventId { get; set; }

        public UInt32 FromServerId { get; set; }

        public UInt64 FromClientId { get; set; }
    }
}
