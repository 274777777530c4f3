/*
 * Wraps a ThreadSafeList of 16-bit field ids and gives it a length-prefixed wire form. Each id is
 * written and read directly as a uint16 after the count. readFromStream empties the list before
 * refilling it.
 */
using System;
using TormeTo.Collections;

namespace TormeTo.Protocol.APlayLevel.intern
{
    public class FieldId_List
    {
        private TormeTo.Collections.ThreadSafeList<UInt16> list_;

        public FieldId_List()
        {
            list_ = new TormeTo.Collections.ThreadSafeList<UInt16>();
        }

        /// <summary>
        /// Builds the list and immediately fills it from the reader, consuming the count and every
        /// id.
        /// </summary>
        public FieldId_List(MessageReader reader_)
        {
            list_ = new TormeTo.Collections.ThreadSafeList<UInt16>();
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

        public bool contains(UInt16 ele)
        {
            return list_.contains(ele);
        }

        public UInt16 get(int pos)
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

        public void add(UInt16 newElement)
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
                UInt16 element = 0;
                element = reader_.read_uint16();
                list_.add(element);
            }
        }

        public void writeToStream(MessageWriter writer_)
        {
            // The prefix uses the same unchecked UInt16 cast as length().
            writer_.writeListLength((UInt16)list_.size());
            foreach (var i in list_.getIterator())
            {
                writer_.write_uint16(i);
            }
        }
    }
}
