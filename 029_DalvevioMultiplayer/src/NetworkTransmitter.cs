/*
 * Splits large payloads into chunks that fit the manager's package size and reassembles them on
 * the receiver. A send stores the payload in an outgoing list and announces it with a
 * START_TRANSMISSION message carrying its type and size. Each later Update call either sends one
 * UPDATE_TRANSMISSION chunk of the oldest outgoing transmission or, once that is exhausted, sends
 * END_TRANSMISSION and drops it. Receivers keep a queue per sending connection and append chunks
 * to its head entry. On END they fire the rebuilt message through the manager as if it had arrived
 * whole. Update must be called repeatedly for data to flow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;

namespace Dalvevio.Multiplayer
{
    /// <summary>
    /// Basic data transmitter for sending bigger chuncks over a connected channel.
    /// </summary>
    public class NetworkTransmitter : IDisposable
    {
        #region constants

        private static readonly string LOG_TAG = string.Format("[{0}]", typeof(NetworkTransmitter).Name);

        /// <summary>
        /// Bytes reserved per package, subtracted from SupportedPackageSize when sizing each chunk.
        /// </summary>
        public const int MSG_OVERHEAD = 4;
        #endregion

        #region structure

        /// <summary>
        /// Only MsgType and DataSize are protobuf members, so only they are read back from the
        /// START message. Data and RemainingSize are local bookkeeping on each side.
        /// </summary>
        [ProtoContract]
        private class TransmissionData
        {
            [ProtoMember(1)]
            public short MsgType;

            [ProtoMember(2)]
            public int DataSize;

            public MemoryStream Data;

            public int RemainingSize;
        }
        #endregion

        #region fields

        private readonly IMultiplayerManager mManager;

        private readonly List<TransmissionData> mOutgoing = new List<TransmissionData>();

        /// <summary>
        /// Keyed by the Connection instance that sent the messages, so START, UPDATE and END must
        /// arrive with the same Sender object to be matched. Each queue holds transmissions in
        /// announcement order.
        /// </summary>
        private readonly Dictionary<Connection, Queue<TransmissionData>> mIncoming =
            new Dictionary<Connection, Queue<TransmissionData>>();

        private int mLastTransmissionId = -1;
        #endregion

        #region constructor

        public NetworkTransmitter(IMultiplayerManager manager)
        {
            mManager = manager;

            // Handlers stay registered for the lifetime of this object and are removed only in
            // Dispose.
            mManager.RegisterHandler(MultiplayerMsgType.START_TRANSMISSION, OnStartTransmission);
            mManager.RegisterHandler(MultiplayerMsgType.UPDATE_TRANSMISSION, OnUpdateTransmission);
            mManager.RegisterHandler(MultiplayerMsgType.END_TRANSMISSION, OnEndTransmission);
        }

        public void Dispose()
        {
            mManager.UnregisterHandler(MultiplayerMsgType.START_TRANSMISSION);
            mManager.UnregisterHandler(MultiplayerMsgType.UPDATE_TRANSMISSION);
            mManager.UnregisterHandler(MultiplayerMsgType.END_TRANSMISSION);
        }
        #endregion

        #region public

        /// <summary>
        /// Disposes every buffered stream on both sides and forgets all pending transmissions,
        /// including any partly sent or partly received.
        /// </summary>
        public void Reset()
        {
            foreach (TransmissionData transmission in mOutgoing)
            {
                transmission.Data.Dispose();
            }
            mOutgoing.Clear();

            foreach (KeyValuePair<Connection, Queue<TransmissionData>> layer in mIncoming)
            {
                foreach (TransmissionData transmission in layer.Value)
                {
                    transmission.Data.Dispose();
                }
            }
            mIncoming.Clear();
            mLastTransmissionId = -1;
        }

        /// <summary>
        /// Wraps the bytes in a stream with the full length remaining; only the announcement is
        /// sent here, not a chunk. An empty array gives a transmission whose first Update sends END
        /// at once.
        /// </summary>
        public void SendToAll(short msgType, byte[] data)
        {
            mLastTransmissionId++;
            TransmissionData transmission = new TransmissionData
            {
                MsgType = msgType,
                DataSize = data.Length,
                Data = new MemoryStream(data),
                RemainingSize = data.Length
            };
            mOutgoing.Add(transmission);
            mManager.SendToAll(MultiplayerMsgType.START_TRANSMISSION, transmission);
        }

        /// <summary>
        /// Advances only the oldest transmission, one message per call, so later sends wait in
        /// order behind it.
        /// </summary>
        public void Update()
        {
            if (mOutgoing.Count > 0)
            {
                var currentTransmission = mOutgoing[0];
                if (currentTransmission.RemainingSize > 0)
                {
                    SendChunck(currentTransmission);
                }
                else
                {
                    mManager.SendToAll(MultiplayerMsgType.END_TRANSMISSION);
                    currentTransmission.Data.Dispose();
                    mOutgoing.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Example: a SupportedPackageSize of 1200 gives chunks of at most 1196 bytes. A 3000-byte
        /// payload then goes out as 1196, 1196 and 608 bytes over three Update calls, and the
        /// fourth call sends END. The chunk goes through AMultiplayerManager.SendToAll, so the
        /// manager must be of that type.
        /// </summary>
        private void SendChunck(TransmissionData transmission)
        {
            int chunckSize = Math.Min(mManager.SupportedPackageSize - MSG_OVERHEAD, transmission.RemainingSize);
            byte[] chunckOfData = new byte[chunckSize];
            transmission.Data.Read(chunckOfData, 0, chunckSize);
            transmission.RemainingSize -= chunckSize;
            MultiplayerMessage message = new MultiplayerMessage
            {
                Type = MultiplayerMsgType.UPDATE_TRANSMISSION,
                Data = chunckOfData
            };
            ((AMultiplayerManager)mManager).SendToAll(message);
        }

        /// <summary>
        /// Appends the new entry behind any transmission still being received from the same sender.
        /// </summary>
        private void OnStartTransmission(MultiplayerMessage msg)
        {
            TransmissionData transmission = msg.ReadMessage<TransmissionData>();
            // the buffer grows with the chunks actually received instead of the announced size
            transmission.Data = new MemoryStream();
            // Clamped at zero, so a negative announced size yields an entry that accepts no
            // chunks.
            transmission.RemainingSize = Math.Max(0, transmission.DataSize);

            if (!mIncoming.ContainsKey(msg.Sender))
            {
                mIncoming.Add(msg.Sender, new Queue<TransmissionData>());
            }
            mIncoming[msg.Sender].Enqueue(transmission);
        }

        /// <summary>
        /// Chunks without data are ignored, and chunks from a sender with no pending transmission
        /// are dropped.
        /// </summary>
        private void OnUpdateTransmission(MultiplayerMessage msg)
        {
            if (msg.Data == null)
            {
                return;
            }
            int chunckSize = msg.Data.Length;
            if (mIncoming.ContainsKey(msg.Sender) && mIncoming[msg.Sender].Count > 0)
            {
                TransmissionData transmission = mIncoming[msg.Sender].Peek();
                // A chunk larger than the bytes still expected is dropped whole rather than partly
                // written, so the stream never exceeds the announced size.
                if (chunckSize > transmission.RemainingSize)
                {
                    return;
                }
                transmission.Data.Write(msg.Data, 0, chunckSize);
                transmission.RemainingSize -= chunckSize;
            }
        }

        /// <summary>
        /// An END with no pending transmission for that sender is ignored. Otherwise the oldest
        /// entry completes even if fewer bytes arrived than announced.
        /// </summary>
        private void OnEndTransmission(MultiplayerMessage msg)
        {
            if (!mIncoming.ContainsKey(msg.Sender) || mIncoming[msg.Sender].Count == 0)
            {
                return;
            }
            TransmissionData transmission = mIncoming[msg.Sender].Dequeue();
            MultiplayerMessage newMsg = new MultiplayerMessage
            {
                Type = transmission.MsgType,
                Sender = msg.Sender,
                Data = transmission.Data.ToArray()
            };
            transmission.Data.Dispose();

            // Fired with the original message type and sender, so handlers registered for that
            // type receive the reassembled bytes.
            mManager.FireMessage(newMsg);
        }
        #endregion
    }
}
