/*
 * Wraps a ThreadSafeList of raw payloads and gives it a length-prefixed wire form. Each payload is
 * written with write_RawData and read back with read_RawData after the count. readFromStream
 * empties the list before refilling it.
 */
using System;
using TormeTo.Collections;

namespace TormeTo.Protocol.APlayLevel.intern
{
    public class Message_List
    {
        private TormeTo.Collections.ThreadSafeList<TormeTo.DataTypes.RawData> list_;

        public Message_List()
        {
            list_ = new TormeTo.Collections.ThreadSafeList<TormeTo.DataTypes.RawData>();
        }

        /// <summary>
        /// Builds the list and immediately fills it from the reader, consuming the count and every
        /// payload.
        /// </summary>
        public Message_List(MessageReader reader_)
        {
            list_ = new TormeTo.Collections.ThreadSafeList<TormeTo.DataTypes.RawData>();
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

        public bool contains(TormeTo.DataTypes.RawData ele)
        {
            return list_.contains(ele);
        }

        public TormeTo.DataTypes.RawData get(int pos)
        {
            return list_.get(pos);
        }

        /// <summary>
        /// The size is cast to UInt16 without a check, so 65,536 payloads report 0 and 65,537
        /// report 1.
        /// </summary>
        public UInt16 length()
        {
            return (UInt16)list_.size();
        }

        public void add(TormeTo.DataTypes.RawData newElement)
        {
            list_.add(newElement);
        }

        public void readFromStream(MessageReader reader_)
        {
            // Clearing first makes a read replace the payloads rather than add to them.
            list_.clear();
            UInt16 length = reader_.readListLength();
            for (UInt16 i = 0; i < length; i++)
            {
                TormeTo.DataTypes.RawData element = null;
                element = reader_.read_RawData();
                list_.add(element);
            }
        }

        public void writeToStream(MessageWriter writer_)
        {
            // The prefix uses the same unchecked UInt16 cast as length(), while every payload is
            // still written after it.
            writer_.writeListLength((UInt16)list_.size());
            foreach (var i in list_.getIterator())
            {
                writer_.write_RawData(i);
            }
        }
    }
}
