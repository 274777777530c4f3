using System;
using System.IO;
using ProtoBuf;

namespace Dalvevio.Multiplayer
{
    /// <summary>
    /// Basic message send between multiplayer systems.
    /// </summary>
    public class MultiplayerMessage
    {
        #region field

        /// <summary>
        /// Only the low two bytes travel in Serialize, in the machine's byte order.
        /// </summary>
        public short Type;
        public Connection Sender;
        public byte[] Data;
        #endregion

        #region constructor

        public MultiplayerMessage()
        {
        }

        public MultiplayerMessage(short type)
        {
            Type = type;
        }
        #endregion

        #region public

        /// <summary>
        /// Serializes with protobuf-net, so TMsg needs a protobuf contract.
        /// </summary>
        public void WriteMessage<TMsg>(TMsg msg)
        {
            // write the specified message into the Data field
            MemoryStream data = new MemoryStream();
            Serializer.Serialize(data, msg);
            Data = data.ToArray();
        }

        public TMsg ReadMessage<TMsg>()
        {
            // reads the message from the Data field
            if (Data == null)
            {
                // Null Data deserializes from an empty stream, which yields a message with default
                // field values.
                return Serializer.Deserialize<TMsg>(new MemoryStream());
            }
            return Serializer.Deserialize<TMsg>(new MemoryStream(Data));
        }

        public byte[] Serialize()
        {
            // serialize the message type and the message itself into a byte arrays (to be written into a common stream)
            byte[] data = this.Data != null ? this.Data : new byte[0];
            // Two header bytes for Type then the payload; e.g. a 10 byte payload gives a 12 byte
            // result.
            byte[] result = new byte[data.Length + 2];
            Array.Copy(BitConverter.GetBytes(Type), 0, result, 0, 2);
            Array.Copy(data, 0, result, 2, data.Length);
            return result;
        }

        public void Unserialize(byte[] data)
        {
            // unserialize the message
            Type = BitConverter.ToInt16(data, 0);
            int dataLength = data.Length - 2;
            // An empty payload comes back as null Data, not an empty array, so a round trip
            // changes an empty array to null.
            if (dataLength > 0)
            {
                Data = new byte[dataLength];
                Array.Copy(data, 2, Data, 0, dataLength);
            }
            else
            {
                Data = null;
            }
        }
        #endregion
    }
}
