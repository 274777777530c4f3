/*
 * Wraps a ServerInfo_List so a list of server records can travel as one message field. Reading and
 * writing pass straight to the inner list, which writes and reads its own length prefix.
 */
using TormeTo.Protocol.Core.ServerToServerProtocol.intern;

using TormeTo;
using TormeTo.DataTypes;
using TormeTo.Networking.LowLevel;
using TormeTo.Protocol;

namespace TormeTo.Protocol.Core.ServerToServerProtocol
{
	public class ServerInfoList
	{
		private ServerInfo_List Elements_;

		public ServerInfoList()
		{
			Elements_ = new ServerInfo_List();
		}

		public ServerInfo_List Elements
		{
			set{ Elements_ = value; }
			get{ return Elements_;}
		}

	public virtual void readFromStream( MessageReader reader_ )
		{
			Elements_.readFromStream( reader_ );
		}

		public virtual void writeToStream( MessageWriter writer_ )
		{
			Elements_.writeToStream( writer_ );
		}
	}
}
