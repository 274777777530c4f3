/*
 * Wraps a ThreadSafeList of 64-bit entity ids and gives it a length-prefixed wire form. Each id is
 * written and read directly as a uint64 after the count. readFromStream empties the list before
 * refilling it.
 */
using System;
using TormeTo.Collections;

namespace TormeTo.Protocol.APlayLevel.intern
{
    public class EntityId_List
    {
        private TormeTo.Collections.ThreadSafeList<UInt64> list_;

        public EntityId_List()
        {
            list_ = new TormeTo.Collections.ThreadSafeList<UInt64>();
        }

        /// <summary>
        /// Builds the list and immediately fills it from the reader, consuming the count and every
        /// id.
        /// </summary>
        public EntityId_List(MessageReader reader_)
        {
            list_ = new TormeTo.Collections.ThreadSafeList<UInt64>();
            readFromStream(reader_);
        }

        /// <summary>
        /// Does nothing with the reader and consumes no data from it.
        /// </summary>
        public void onActiveFieldReceive(MessageReader reader_)
        {
        }

        public void clear()
        {
            list_.clear();
        }

        public bool contains(UInt64 ele)
        {
            return list_.contains(ele);
        }

        public UInt64 get(int pos)
        {
            return list_.get(pos);
        }

        /// <summary>
        /// The size is cast to UInt16 without a check, so 65,536 ids report 0.
        /// </summary>
        public UInt16 length()
        {
            return (UInt16)list_.size();
        }

        public void add(UInt64 newElement)
        {
            list_.add(newElement);
        }

        public void readFromStream(MessageReader reader_)
        {
            // Clearing first makes a read replace the ids rather than add to them.
            list_.clear();
            UInt16 length = reader_.readListLength();
            for (UInt16 i = 0; i < length; i++)
            {
                UInt64 element = 0;
                element = reader_.read_uint64();
                list_.add(element);
            }
        }

        public void writeToStream(MessageWriter writer_)
        {
            // The prefix uses the same unchecked UInt16 cast as length().
            writer_.writeListLength((UInt16)list_.size());
            foreach (var i in list_.getIterator())
            {
                writer_.write_uint64(i);
            }
        }
    }
}
