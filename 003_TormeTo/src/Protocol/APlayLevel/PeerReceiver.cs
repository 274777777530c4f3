using System;
using System.Linq;
using TormeTo.Logging;
using TormeTo.Protocol.PrilaVikLevel;

namespace TormeTo.Protocol.APlayLevel
{
    /// <summary>
    /// Decodes peer-to-peer object updates. There is no message type; every message has the same
    /// layout.
    /// </summary>
    public class PeerReceiver : IProtocolReceiver
    {
        /// <summary>
        /// Receiver for APlayLevel Messages from Peer
        /// </summary>
        public PeerReceiver(IPeerReceiver PeerReceiver__)
        {
            PeerReceiver_ = PeerReceiver__;
        }
        /// <summary>
        /// Receives an Array of bytes which represents a Message. The Receiver will call the specific method of the
        /// underlying "IPeerReceiver" instance.
        /// </summary>
        public void receive(MessageReader reader_, UInt64 param)
        {
            // Reads the object id, field id and data in the order PeerSender writes them. The
            // caller-supplied param is passed through unchanged as the first argument.
            UInt32 Object=0;
            UInt16 Field=0;
            TormeTo.DataTypes.RawData Data=null;
            Object = reader_.read_uint32();
            Field = reader_.read_uint16();
            Data = reader_.read_RawData();
            PeerReceiver_.onPeerObjectDataUpdate(param,Object,Field,Data);
        }

        #region Private Member

        private IPeerReceiver PeerReceiver_;
        private static TormeTo.Logging.ILogger logger_ = TormeTo.Logging.LogManager.GetLogger("JalroRix.P2P");
        #endregion
    }
}
