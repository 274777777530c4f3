/*
 * Wraps a list of 16-bit field ids. Its wire form is exactly that list's length-prefixed encoding,
 * because both stream methods only delegate to it.
 */
using TormeTo.Protocol.APlayLevel.intern;

namespace TormeTo.Protocol.APlayLevel
{
    public class FieldIdList
    {
        private TormeTo.Protocol.APlayLevel.intern.FieldId_List Fields_;
        public TormeTo.Protocol.APlayLevel.intern.FieldId_List Fields
        {
            get { return Fields_; }
            set { Fields_ = value; }
        }

        /// <summary>
        /// The list is created empty here, so readFromStream has a list to fill.
        /// </summary>
        public FieldIdList()
        {
            Fields_ = new TormeTo.Protocol.APlayLevel.intern.FieldId_List();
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
