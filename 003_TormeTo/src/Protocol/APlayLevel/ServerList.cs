/*
 * Wraps a ServerInfo_List, created in the constructor, and passes stream reads and writes to it.
 * S2SSender's tag 6 messages serialize one of these lists for the introduced servers.
 */
using TormeTo.DataTypes;
using TormeTo.Protocol.APlayLevel.intern;

namespace TormeTo.Protocol.APlayLevel
{
	public class ServerList
	{
		private ServerInfo_List Servers_;
		public ServerList()
		{
			Servers_ = new ServerInfo_List();
		}
		public ServerInfo_List Servers
		{
			get
			{
				return Servers_;
			}
			set
			{
				Servers_ = value;
			}
		}
		public virtual void readFromStream(MessageReader reader_)
		{
			Servers_.readFromStream(reader_);
		}
		public virtual void writeToStream(MessageWriter writer_)
		{
			Servers_.writeToStream(writer_);
		}
	}
}
