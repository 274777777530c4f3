/*
 * Frames lobby chat payloads as a four-byte message id in BitConverter's machine byte order,
 * followed by a protobuf-net body; readers take the id from bytes 0 to 3 and deserialize the rest.
 */
using System;
using System.IO;
using ProtoBuf;

namespace Dalvevio.Multiplayer
{
    public static class LobbyChatMessage
    {
        public const int KICK_OUT_MSG = 0;

        public static byte[] WriteMessage<TMsg>(int msgId, TMsg msg)
        {
            var stream = new MemoryStream();
            stream.Write(BitConverter.GetBytes(msgId), 0, 4);
            Serializer.Serialize(stream, msg);
            return stream.ToArray();
        }

        public static int ReadMessageId(byte[] buffer)
        {
            return BitConverter.ToInt32 (buffer, 0);
        }

        public static TMsg ReadMessage<TMsg>(byte[] buffer, int length)
        {
            // length counts the id as well, so a 12-byte message leaves an 8-byte body starting at
            // offset 4.
            var stream = new MemoryStream(buffer, 4, length - 4);
            return Serializer.Deserialize<TMsg>(stream);
        }
    }
}
