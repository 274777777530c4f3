/*
 * Despite the name, this holds a list of raw payloads (a Message_List), not DataField entries.
 * Both stream methods only delegate to that list's length-prefixed encoding.
 */
using TormeTo.Protocol.APlayLevel.intern;

namespace TormeTo.Protocol.APlayLevel
{
    public class DataFieldList
    {
        private TormeTo.Protocol.APlayLevel.intern.Message_List Fields_;
        public TormeTo.Protocol.APlayLevel.intern.Message_List Fields
        {
            get { return Fields_; }
            set { Fields_ = value; }
        }

        /// <summary>
        /// The list is created empty here, so readFromStream has a list to fill.
        /// </summary>
        public DataFieldList()
        {
            Fields_ = new TormeTo.Protocol.APlayLevel.intern.Message_List();
        }

        public virtual void readFromStream(MessageReader reader_)
        {
            Fields_.readFromStream(reader_);
        }

        public virtual void writeToStream(MessageWriter writer_)
        {
            Fields_.writeToStream(writer_);
        }
    }
}
