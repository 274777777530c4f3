/*
 * Wraps a single list of client entries. Its wire form is exactly that list's length-prefixed
 * encoding, because both stream methods only delegate to it.
 */
using TormeTo.Protocol.APlayLevel.intern;

namespace TormeTo.Protocol.APlayLevel
{
    public class ClientList
    {
        private TormeTo.Protocol.APlayLevel.intern.ClientInfo_List Clients_;
        public TormeTo.Protocol.APlayLevel.intern.ClientInfo_List Clients
        {
            get { return Clients_; }
            set { Clients_ = value; }
        }

        /// <summary>
        /// The list is created here, so reading into a fresh instance works without setting Clients
        /// first.
        /// </summary>
        public ClientList()
        {
            Clients_ = new TormeTo.Protocol.APlayLevel.intern.ClientInfo_List();
        }

        public virtual void readFromStream(MessageReader reader_)
        {
            Clients_.readFromStream(reader_);
        }

        public virtual void writeToStream(MessageWriter writer_)
        {
            Clients_.writeToStream(writer_);
        }
    }
}
