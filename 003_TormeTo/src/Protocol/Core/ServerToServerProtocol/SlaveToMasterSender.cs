/*
 * Writes the slave's hello as a ServerInfo followed by two strings, with no type number in front.
 * That matches SlaveToMasterReceiver, which reads every message as a hello.
 */
using TormeTo.Networking.LowLevel;
using TormeTo.Protocol;
using TormeTo.Logging;

using TormeTo;
using TormeTo.DataTypes;
using TormeTo.Networking.LowLevel;
using TormeTo.Protocol;

namespace TormeTo.Protocol.Core.ServerToServerProtocol
{
	public class SlaveToMasterSender
	{
		public static void prepareHello( ServerInfo Info__, string APVersion__, string ProtocolHash__, MessageWriter writer_ ) 
		{
			// Clears the caller's writer first so no earlier contents come before the hello.
			// simplePrepareHello starts from a new writer instead.
			writer_.reset();

			Info__.writeToStream(writer_);
			writer_.write_String(APVersion__);
			writer_.write_String(ProtocolHash__);
		}

		public static MessageWriter simplePrepareHello( ServerInfo Info__, string APVersion__, string ProtocolHash__ )
		{
			MessageWriter writer = new MessageWriter();
			Info__.writeToStream(writer);
			writer.write_String(APVersion__);
			writer.write_String(ProtocolHash__);
			return writer;
		}

		private static ILogger logger_ = LogManager.GetLogger( "Core.Server.SlaveToMaster" );
	}
}
