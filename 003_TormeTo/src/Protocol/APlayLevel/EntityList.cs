/*
 * Wraps a list of 64-bit entity ids. Its wire form is exactly that list's length-prefixed
 * encoding, because both stream methods only delegate to it.
 */
using TormeTo.Protocol.APlayLevel.intern;

namespace TormeTo.Protocol.APlayLevel
{
    public class EntityList
    {
        private TormeTo.Protocol.APlayLevel.intern.EntityId_List Entity_;
        public TormeTo.Protocol.APlayLevel.intern.EntityId_List Entity
        {
            get { return Entity_; }
            set { Entity_ = value; }
        }

        /// <summary>
        /// The list is created empty here, so readFromStream has a list to fill.
        /// </summary>
        public EntityList()
        {
            Entity_ = new TormeTo.Protocol.APlayLevel.intern.EntityId_List();
        }

        public virtual void readFromStream(MessageReader reader_)
        {
            Entity_.readFromStream(reader_);
        }

        public virtual void writeToStream(MessageWriter writer_)
        {
            Entity_.writeToStream(writer_);
        }
    }
}
