/*
 * Wraps a ThreadSafeList of data fields and gives it a length-prefixed wire form. writeToStream
 * writes the count and then each field through DataField.writeToStream. readFromStream empties the
 * list, reads the count and rebuilds that many fields. The remaining methods pass straight through
 * to the underlying list.
 */
using System;
using TormeTo.Collections;

namespace TormeTo.Protocol.APlayLevel.intern
{
    public class DataField_List
    {
        private TormeTo.Collections.ThreadSafeList<TormeTo.Protocol.APlayLevel.DataField> list_;

        public DataField_List()
        {
            list_ = new TormeTo.Collections.ThreadSafeList<TormeTo.Protocol.APlayLevel.DataField>();
        }

        /// <summary>
        /// Builds the list and immediately fills it from the reader, consuming the count and every
        /// field.
        /// </summary>
        public DataField_List(MessageReader reader_)
        {
            list_ = new TormeTo.Collections.ThreadSafeList<TormeTo.Protocol.APlayLevel.DataField>();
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

        public bool contains(TormeTo.Protocol.APlayLevel.DataField ele)
        {
            return list_.contains(ele);
        }

        public TormeTo.Protocol.APlayLevel.DataField get(int pos)
        {
            return list_.get(pos);
        }

        /// <summary>
        /// The size is cast to UInt16 without a check, so 65,536 fields report 0 and 65,537 report
        /// 1.
        /// </summary>
        public UInt16 length()
        {
            return (UInt16)list_.size();
        }

        public void add(TormeTo.Protocol.APlayLevel.DataField newElement)
        {
            list_.add(newElement);
        }

        public void readFromStream(MessageReader reader_)
        {
            // Clearing first makes a read replace the contents rather than add to them.
            list_.clear();
            UInt16 length = reader_.readListLength();
            for (UInt16 i = 0; i < length; i++)
            {
                var element = new TormeTo.Protocol.APlayLevel.DataField();
                element.readFromStream(reader_);
                list_.add(element);
            }
        }

        public void writeToStream(MessageWriter writer_)
        {
            // The prefix uses the same unchecked UInt16 cast as length(), while every field is
            // still written after it.
            writer_.writeListLength((UInt16)list_.size());
            foreach (var i in list_.getIterator())
            {
                i.writeToStream(writer_);
            }
        }
    }
}
