/*
 * Pairs a 64-bit client id with a one-byte role and serializes them id first, then role.
 * readFromStream must keep that order to match writeToStream.
 */
using System;

namespace TormeTo.Protocol.APlayLevel
{
    public class ClientInfo
    {
        private UInt64 Id_;
        public UInt64 Id
        {
            get { return Id_; }
            set { Id_ = value; }
        }

        private byte Role_;
        public byte Role
        {
            get { return Role_; }
            set { Role_ = value; }
        }

        /// <summary>
        /// Both parts start at zero until they are set or read from a stream.
        /// </summary>
        public ClientInfo()
        {
            Id_ = 0;
            Role_ = 0;
        }

        public ClientInfo(UInt64 Id__, byte Role__)
        {
            Id_ = Id__;
            Role_ = Role__;
        }

        public virtual void readFromStream(MessageReader reader_)
        {
            Id_ = reader_.read_uint64();
            Role_ = reader_.read_uint8();
        }

        public virtual void writeToStream(MessageWriter writer_)
        {
            writer_.write_uint64(Id_);
            writer_.write_uint8(Role_);
        }
    }
}
