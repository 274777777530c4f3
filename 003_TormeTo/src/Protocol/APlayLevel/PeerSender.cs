/*
 * Builds peer-to-peer updates made of an object id, a field id and a raw payload, written with no
 * message-type prefix. That layout matches PeerReceiver.receive, which reads the same three values
 * directly.
 */
using System;
using TormeTo.Logging;

namespace TormeTo.Protocol.APlayLevel
{
    public class PeerSender
    {
        /// <summary>
        /// Prepare a message for peerObjectDataUpdate (Context: APClient)
        /// </summary>
        public static void preparePeerObjectDataUpdate(UInt32 Object__, UInt16 Field__, TormeTo.DataTypes.RawData Data__, MessageWriter writer_)
        {
            // reset empties the reused writer first, so the update is not appended after an
            // earlier message.
            writer_.reset();
            writer_.write_uint32(Object__);
            writer_.write_uint16(Field__);
            writer_.write_RawData(Data__);
        }
        /// <summary>
        /// Prepare a message for peerObjectDataUpdate (Context: APClient)
        /// </summary>
        public static TormeTo.Protocol.MessageWriter simplePreparePeerObjectDataUpdate(UInt32 Object__, UInt16 Field__, TormeTo.DataTypes.RawData Data__)
        {
            // A fresh writer needs no reset, and the caller owns the returned writer.
            var writer_ = new TormeTo.Protocol.MessageWriter();
            writer_.write_uint32(Object__);
            writer_.write_uint16(Field__);
            writer_.write_RawData(Data__);
            return writer_;
        }


        private static TormeTo.Logging.ILogger logger_ = TormeTo.Logging.LogManager.GetLogger("JalroRix.P2P");
    }
}
