// Part of the Photon client stand-in: the wire format this client and the chat server stand-in
// (written separately, under stubs/) share. It is this stand-in's own framing, not Photon's.
//
// Frame: int32 big-endian length of the rest, one byte kind, then the body:
//   kind 0 (Init, client to server)    string application name
//   kind 1 (OperationRequest)          byte operation code, parameter table
//   kind 2 (OperationResponse)         byte operation code, int16 return code, string-or-null debug message, parameter table
//   kind 3 (Event)                     byte event code, parameter table
// Parameter table: int16 count, then per entry a byte key and a value.
// Value: a type byte and its data, big-endian: '*' null, 'b' byte, 'o' bool, 'k' int16, 'i' int32,
//   'l' int64, 'f' float, 'd' double, 's' string (int32 byte count, UTF-8), 'x' byte[] (int32 count),
//   'n' int32[], 'a' string[], 'y' object[] (int32 count, values), 'h' parameter table as
//   Dictionary<byte, object>, 'c' registered custom type (byte code, int32 count, bytes).
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Turns operation requests, responses, events and strings into byte bodies and back, and
    /// carries them over a stream as length-prefixed frames. An Encode method fills a
    /// BigEndianWriter, WriteFrame adds the length and kind, and ReadFrame gives back the kind and
    /// body. The matching Decode method then walks a BigEndianReader, which throws
    /// InvalidDataException when a body ends early. Values of other types pass only after
    /// RegisterType, whose type and code tables share one lock and must hold the same code on both
    /// ends before such a value is sent. ReadFrame returns false when the stream ends, even partway
    /// through a frame.
    /// </summary>
    public static class PhotonProtocol
    {
        public const byte InitKind = 0;
        public const byte OperationRequestKind = 1;
        public const byte OperationResponseKind = 2;
        public const byte EventKind = 3;

        /// <summary>
        /// Frames larger than this are refused as corrupt.
        /// </summary>
        public const int MaxFrameLength = 16 * 1024 * 1024;

        private sealed class CustomType
        {
            public Type Type;
            public byte Code;
            public SerializeMethod Serialize;
            public DeserializeMethod Deserialize;
        }

        private static readonly object sLock = new object();
        private static readonly Dictionary<Type, CustomType> sByType = new Dictionary<Type, CustomType>();
        private static readonly Dictionary<byte, CustomType> sByCode = new Dictionary<byte, CustomType>();

        /// <summary>
        /// False when the type or the code is registered already (the first registration stays).
        /// </summary>
        public static bool RegisterType(Type customType, byte code, SerializeMethod serializeMethod, DeserializeMethod deserializeMethod)
        {
            if (customType == null || serializeMethod == null || deserializeMethod == null) return false;
            lock (sLock)
            {
                if (sByType.ContainsKey(customType) || sByCode.ContainsKey(code)) return false;
                var entry = new CustomType { Type = customType, Code = code, Serialize = serializeMethod, Deserialize = deserializeMethod };
                sByType.Add(customType, entry);
                sByCode.Add(code, entry);
                return true;
            }
        }

        public static void WriteFrame(Stream stream, byte kind, byte[] body)
        {
            var header = new byte[5];
            BinaryPrimitives.WriteInt32BigEndian(header, body.Length + 1);
            header[4] = kind;
            stream.Write(header, 0, header.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        /// <summary>
        /// Reads one frame; false at the end of the stream.
        /// </summary>
        public static bool ReadFrame(Stream stream, out byte kind, out byte[] body)
        {
            kind = 0;
            body = null;
            var header = new byte[5];
            if (!ReadExactly(stream, header, 4)) return false;
            int length = BinaryPrimitives.ReadInt32BigEndian(header);
            if (length < 1 || length > MaxFrameLength) throw new InvalidDataException("Bad frame length " + length);
            var rest = new byte[length];
            if (!ReadExactly(stream, rest, length)) return false;
            kind = rest[0];
            body = new byte[length - 1];
            Buffer.BlockCopy(rest, 1, body, 0, body.Length);
            return true;
        }

        private static bool ReadExactly(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        public static byte[] EncodeOperationRequest(byte operationCode, Dictionary<byte, object> parameters)
        {
            return Encode(w => { w.Write(operationCode); WriteTable(w, parameters); });
        }

        public static void DecodeOperationRequest(byte[] body, out byte operationCode, out Dictionary<byte, object> parameters)
        {
            var reader = new BigEndianReader(body);
            operationCode = reader.ReadByte();
            parameters = ReadTable(reader);
        }

        public static byte[] EncodeOperationResponse(OperationResponse response)
        {
            return Encode(w =>
            {
                w.Write(response.OperationCode);
                w.WriteInt16(response.ReturnCode);
                WriteValue(w, response.DebugMessage);
                WriteTable(w, response.Parameters);
            });
        }

        public static OperationResponse DecodeOperationResponse(byte[] body)
        {
            var reader = new BigEndianReader(body);
            return new OperationResponse
            {
                OperationCode = reader.ReadByte(),
                ReturnCode = reader.ReadInt16(),
                DebugMessage = (string)ReadValue(reader),
                Parameters = ReadTable(reader)
            };
        }

        public static byte[] EncodeEvent(EventData eventData)
        {
            return Encode(w => { w.Write(eventData.Code); WriteTable(w, eventData.Parameters); });
        }

        public static EventData DecodeEvent(byte[] body)
        {
            var reader = new BigEndianReader(body);
            return new EventData { Code = reader.ReadByte(), Parameters = ReadTable(reader) };
        }

        public static byte[] EncodeString(string text)
        {
            return Encode(w => WriteValue(w, text));
        }

        public static string DecodeString(byte[] body)
        {
            return (string)ReadValue(new BigEndianReader(body));
        }

        private static byte[] Encode(Action<BigEndianWriter> write)
        {
            var writer = new BigEndianWriter();
            write(writer);
            return writer.ToArray();
        }

        private static void WriteTable(BigEndianWriter writer, Dictionary<byte, object> table)
        {
            table = table ?? new Dictionary<byte, object>();
            writer.WriteInt16(checked((short)table.Count));
            foreach (KeyValuePair<byte, object> entry in table)
            {
                writer.Write(entry.Key);
                WriteValue(writer, entry.Value);
            }
        }

        private static Dictionary<byte, object> ReadTable(BigEndianReader reader)
        {
            int count = reader.ReadInt16();
            var table = new Dictionary<byte, object>(count);
            for (int i = 0; i < count; i++)
            {
                byte key = reader.ReadByte();
                table[key] = ReadValue(reader);
            }
            return table;
        }

        private static void WriteValue(BigEndianWriter writer, object value)
        {
            switch (value)
            {
                case null: writer.Write((byte)'*'); return;
                case byte b: writer.Write((byte)'b'); writer.Write(b); return;
                case bool o: writer.Write((byte)'o'); writer.Write(o ? (byte)1 : (byte)0); return;
                case short k: writer.Write((byte)'k'); writer.WriteInt16(k); return;
                case int i: writer.Write((byte)'i'); writer.WriteInt32(i); return;
                case long l: writer.Write((byte)'l'); writer.WriteInt64(l); return;
                case float f: writer.Write((byte)'f'); writer.WriteInt32(BitConverter.SingleToInt32Bits(f)); return;
                case double d: writer.Write((byte)'d'); writer.WriteInt64(BitConverter.DoubleToInt64Bits(d)); return;
                case string s: writer.Write((byte)'s'); writer.WriteBytes(Encoding.UTF8.GetBytes(s)); return;
                case byte[] x: writer.Write((byte)'x'); writer.WriteBytes(x); return;
                case int[] n:
                    writer.Write((byte)'n'); writer.WriteInt32(n.Length);
                    foreach (int item in n) writer.WriteInt32(item);
                    return;
                case string[] a:
                    writer.Write((byte)'a'); writer.WriteInt32(a.Length);
                    foreach (string item in a) writer.WriteBytes(Encoding.UTF8.GetBytes(item ?? string.Empty));
                    return;
                case object[] y:
                    writer.Write((byte)'y'); writer.WriteInt32(y.Length);
                    foreach (object item in y) WriteValue(writer, item);
                    return;
                case Dictionary<byte, object> h: writer.Write((byte)'h'); WriteTable(writer, h); return;
            }
            CustomType custom;
            lock (sLock) sByType.TryGetValue(value.GetType(), out custom);
            if (custom == null) throw new InvalidDataException("Cannot serialize values of type " + value.GetType().FullName + "; register it with PhotonPeer.RegisterType");
            writer.Write((byte)'c');
            writer.Write(custom.Code);
            writer.WriteBytes(custom.Serialize(value));
        }

        private static object ReadValue(BigEndianReader reader)
        {
            char tag = (char)reader.ReadByte();
            switch (tag)
            {
                case '*': return null;
                case 'b': return reader.ReadByte();
                case 'o': return reader.ReadByte() != 0;
                case 'k': return reader.ReadInt16();
                case 'i': return reader.ReadInt32();
                case 'l': return reader.ReadInt64();
                case 'f': return BitConverter.Int32BitsToSingle(reader.ReadInt32());
                case 'd': return BitConverter.Int64BitsToDouble(reader.ReadInt64());
                case 's': return Encoding.UTF8.GetString(reader.ReadBytes());
                case 'x': return reader.ReadBytes();
                case 'n':
                {
                    var result = new int[reader.ReadInt32()];
                    for (int i = 0; i < result.Length; i++) result[i] = reader.ReadInt32();
                    return result;
                }
                case 'a':
                {
                    var result = new string[reader.ReadInt32()];
                    for (int i = 0; i < result.Length; i++) result[i] = Encoding.UTF8.GetString(reader.ReadBytes());
                    return result;
                }
                case 'y':
                {
                    var result = new object[reader.ReadInt32()];
                    for (int i = 0; i < result.Length; i++) result[i] = ReadValue(reader);
                    return result;
                }
                case 'h': return ReadTable(reader);
                case 'c':
                {
                    byte code = reader.ReadByte();
                    byte[] bytes = reader.ReadBytes();
                    CustomType custom;
                    lock (sLock) sByCode.TryGetValue(code, out custom);
                    if (custom == null) throw new InvalidDataException("No custom type is registered with code " + code);
                    return custom.Deserialize(bytes);
                }
                default:
                    throw new InvalidDataException("Unknown value type '" + tag + "'");
            }
        }

        private sealed class BigEndianWriter
        {
            private readonly MemoryStream mStream = new MemoryStream();
            private readonly byte[] mBuffer = new byte[8];

            public void Write(byte value) { mStream.WriteByte(value); }
            public void WriteInt16(short value) { BinaryPrimitives.WriteInt16BigEndian(mBuffer, value); mStream.Write(mBuffer, 0, 2); }
            public void WriteInt32(int value) { BinaryPrimitives.WriteInt32BigEndian(mBuffer, value); mStream.Write(mBuffer, 0, 4); }
            public void WriteInt64(long value) { BinaryPrimitives.WriteInt64BigEndian(mBuffer, value); mStream.Write(mBuffer, 0, 8); }
            public void WriteBytes(byte[] bytes) { WriteInt32(bytes.Length); mStream.Write(bytes, 0, bytes.Length); }
            public byte[] ToArray() { return mStream.ToArray(); }
        }

        private sealed class BigEndianReader
        {
            private readonly byte[] mData;
            private int mPosition;

            public BigEndianReader(byte[] data) { mData = data; }

            private ReadOnlySpan<byte> Take(int count)
            {
                if (count < 0 || mPosition + count > mData.Length) throw new InvalidDataException("Frame ends too early");
                var span = new ReadOnlySpan<byte>(mData, mPosition, count);
                mPosition += count;
                return span;
            }

            public byte ReadByte() { return Take(1)[0]; }
            public short ReadInt16() { return BinaryPrimitives.ReadInt16BigEndian(Take(2)); }
            public int ReadInt32() { return BinaryPrimitives.ReadInt32BigEndian(Take(4)); }
            public long ReadInt64() { return BinaryPrimitives.ReadInt64BigEndian(Take(8)); }
            public byte[] ReadBytes() { int count = ReadInt32(); return Take(count).ToArray(); }
        }
    }
}
