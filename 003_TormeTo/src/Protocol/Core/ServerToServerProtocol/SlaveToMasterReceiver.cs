/*
 * Handles the slave's hello, which has no type number in front. Every message passed to this
 * receiver is therefore read as a ServerInfo followed by two strings and handed to onHello.
 */
using TormeTo.Protocol;
using TormeTo.Networking.LowLevel;
using TormeTo.Logging;

using TormeTo;
using TormeTo.DataTypes;
using TormeTo.Networking.LowLevel;
using TormeTo.Protocol;

namespace TormeTo.Protocol.Core.ServerToServerProtocol
{
	public class SlaveToMasterReceiver : IProtocolReceiver
	{
		private ISlaveToMasterReceiver SlaveToMasterReceiver_;

		public SlaveToMasterReceiver( ISlaveToMasterReceiver SlaveToMasterReceiver__ )
		{
			SlaveToMasterReceiver_ = SlaveToMasterReceiver__;
		}

		public void receive( MessageReader reader_ )
		{
				ServerInfo Info__ = new ServerInfo();
				string APVersion__ = null;
				string ProtocolHash__ = null;
				Info__.readFromStream( reader_ );

				// The two strings follow the ServerInfo, in the order SlaveToMasterSender writes
				// them.
				APVersion__ = reader_.read_String();
				ProtocolHash__ = reader_.read_String();

						SlaveToMasterReceiver_.onHello( Info__, APVersion__, ProtocolHash__);
		}

		private static ILogger logger_ = LogManager.GetLogger( "Core.Server.SlaveToMaster" );
	}
}
