/*
 * Holds two 64-bit entity ids, From and To, and serializes them in that order.
 */
using System;

namespace TormeTo.Protocol.APlayLevel
{
    public class EntityIdRange
    {
        private UInt64 From_;
        public UInt64 From
        {
            get { return From_; }
            set { From_ = value; }
        }

        private UInt64 To_;
        public UInt64 To
        {
            get { return To_; }
            set { To_ = value; }
        }

        public EntityIdRange()
        {
            From_ = 0;
            To_ = 0;
        }

        /// <summary>
        /// Nothing checks that From is at most To, so the values are stored as given.
        /// </summary>
        public EntityIdRange(UInt64 From__, UInt64 To__)
        {
            From_ = From__;
            To_ = To__;
        }

        /// <summary>
        /// From must be read before To to match writeToStream. Both reads overwrite the current
        /// values.
        /// </summary>
        public virtual void readFromStream(MessageReader reader_)
        {
            From_ = reader_.read_uint64();
            To_ = reader_.read_uint64();
        }

        public virtual void writeToStream(MessageWriter writer_)
        {
            writer_.write_uint64(From_);
            writer_.write_uint64(To_);
        }
    }
}
