/*
 * Holds two lists of 16-bit field ids, DataFields and ActionFields, plus a Members flag, and
 * serializes them in that order. Each list writes its own length prefix, which lets the reader
 * find where the first list ends and the second begins.
 */
using TormeTo.Protocol.APlayLevel.intern;

namespace TormeTo.Protocol.APlayLevel
{
    public class EntityInterestList
    {
        private TormeTo.Protocol.APlayLevel.intern.FieldId_List DataFields_;
        public TormeTo.Protocol.APlayLevel.intern.FieldId_List DataFields
        {
            get { return DataFields_; }
            set { DataFields_ = value; }
        }

        private TormeTo.Protocol.APlayLevel.intern.FieldId_List ActionFields_;
        public TormeTo.Protocol.APlayLevel.intern.FieldId_List ActionFields
        {
            get { return ActionFields_; }
            set { ActionFields_ = value; }
        }

        private bool Members_;
        public bool Members
        {
            get { return Members_; }
            set { Members_ = value; }
        }

        public EntityInterestList()
        {
            DataFields_ = new TormeTo.Protocol.APlayLevel.intern.FieldId_List();
            ActionFields_ = new TormeTo.Protocol.APlayLevel.intern.FieldId_List();
            Members_ = false;
        }

        /// <summary>
        /// Sets only the flag. Both id lists still start empty and are filled through their
        /// properties or through readFromStream.
        /// </summary>
        public EntityInterestList(bool Members__)
        {
            DataFields_ = new TormeTo.Protocol.APlayLevel.intern.FieldId_List();
            ActionFields_ = new TormeTo.Protocol.APlayLevel.intern.FieldId_List();
            Members_ = Members__;
        }

        /// <summary>
        /// The two lists and the flag must be read in the same order writeToStream writes them.
        /// Reading ActionFields first would give it the data field ids.
        /// </summary>
        public virtual void readFromStream(MessageReader reader_)
        {
            DataFields_.readFromStream(reader_);
            ActionFields_.readFromStream(reader_);
            Members_ = reader_.read_boolean();
        }

        public virtual void writeToStream(MessageWriter writer_)
        {
            DataFields_.writeToStream(writer_);
            ActionFields_.writeToStream(writer_);
            writer_.write_boolean(Members_);
        }
    }
}
