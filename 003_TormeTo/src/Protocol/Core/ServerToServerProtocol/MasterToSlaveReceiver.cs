/*
 * Reads a leading type number, then that message's fields from the same reader, and calls the
 * matching handler on the IMasterToSlaveReceiver given at construction. Type numbers 0 to 3 pair
 * with the numbers MasterToSlaveSender writes: accept with a 32-bit id, reject with a string, a
 * server list, and keep-alive with no fields.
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
	public class MasterToSlaveReceiver : IProtocolReceiver
	{
		private IMasterToSlaveReceiver MasterToSlaveReceiver_;

		public MasterToSlaveReceiver( IMasterToSlaveReceiver MasterToSlaveReceiver__ )
		{
			MasterToSlaveReceiver_ = MasterToSlaveReceiver__;
		}

		public void receive( MessageReader reader_ )
		{
			ushort messageType = reader_.readMessageType();
// A type number outside 0 to 3 matches no case, so the message is dropped without a handler call
// or a log entry.
switch ( messageType )
            {
            	case 0:
					{
					uint Id__ = 0;

					Id__ = reader_.read_uint32 ();

						MasterToSlaveReceiver_.onAccept( Id__);
					}
				break;

				case 1:
					{
					string Reason__ = null;

					Reason__ = reader_.read_String ();

						MasterToSlaveReceiver_.onReject( Reason__);
					}
				break;

				case 2:
					{
					ServerInfoList Info__ = new ServerInfoList();
					Info__.readFromStream( reader_ );

						MasterToSlaveReceiver_.onServerIntroduce( Info__);
					}
				break;

				case 3:
					{
						MasterToSlaveReceiver_.onKeepAlive();
					}
				break;
            }
		}

		private static ILogger logger_ = LogManager.GetLogger( "Core.Server.MasterToSlave" );
	}
}
