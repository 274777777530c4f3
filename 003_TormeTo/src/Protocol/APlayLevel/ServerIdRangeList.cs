/*
 * Wraps a ServerIdRange_List, created in the constructor, and hands both stream directions to it.
 * The setter can swap in another list, and a null list makes read and write throw
 * NullReferenceException.
 */
using TormeTo.DataTypes;
using TormeTo.Protocol.APlayLevel.intern;

namespace TormeTo.Protocol.APlayLevel
{
	public class ServerIdRangeList
	{
		private ServerIdRange_List Server_;
		public ServerIdRangeList()
		{
			Server_ = new ServerIdRange_List();
		}
		public ServerIdRange_List Server
		{
			get
			{
				return Server_;
			}
			set
			{
				Server_ = value;
			}
		}
		public virtual void readFromStream(MessageReader reader_)
		{
			Server_.readFromStream(reader_);
		}
		public virtual void writeToStream(MessageWriter writer_)
		{
			Server_.writeToStream(writer_);
		}
	}
}
