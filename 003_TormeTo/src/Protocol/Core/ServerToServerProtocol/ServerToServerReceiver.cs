/*
 * Reads the type number, then that message's fields, and calls the matching handler on the
 * IServerToServerReceiver passed in. Type 0 carries a ServerInfo and type 1 a raw payload. Types 2
 * and 3 each carry a 64-bit id followed by a raw payload, in the order ServerToServerSender writes
 * them.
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
	public class ServerToServerReceiver : IProtocolReceiver
	{
		private IServerToServerReceiver ServerToServerReceiver_;

		public ServerToServerReceiver( IServerToServerReceiver ServerToServerReceiver__ )
		{
			ServerToServerReceiver_ = ServerToServerReceiver__;
		}

		public void receive( MessageReader reader_ )
		{
			ushort messageType = reader_.readMessageType();
// A type number outside 0 to 3 matches no case, and the message is ignored without a handler call.
switch ( messageType )
            {
            	case 0:
					{
					ServerInfo Info__ = new ServerInfo();
					Info__.readFromStream( reader_ );

						ServerToServerReceiver_.onHello( Info__);
					}
				break;

				case 1:
					{
					RawData element__ = null;

					element__ = reader_.read_RawData ();

						ServerToServerReceiver_.onSystemMessage( element__);
					}
				break;

				case 2:
					{
					ulong SenderId__ = 0;
					RawData Message__ = null;

					SenderId__ = reader_.read_uint64 ();
					Message__ = reader_.read_RawData ();

						ServerToServerReceiver_.onRelayClientMessage( SenderId__, Message__);
					}
				break;

				case 3:
					{
					ulong RecipientId__ = 0;
					RawData Message__ = null;

					// The 64-bit id is read before the payload, which matches the order
					// ServerToServerSender writes for type 3.
					RecipientId__ = reader_.read_uint64 ();
					Message__ = reader_.read_RawData ();

						ServerToServerReceiver_.onRelaySendToClientMessage( RecipientId__, Message__);
					}
				break;
            }
		}

		private static ILogger logger_ = LogManager.GetLogger( "Core.Server.ServerToServer" );
	}
}
