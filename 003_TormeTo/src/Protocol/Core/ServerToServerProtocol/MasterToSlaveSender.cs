/*
 * Builds master-to-slave messages, each as a type number followed by its payload: 0 accept, 1
 * reject, 2 server list, 3 keep-alive. Each prepare method resets and refills a writer the caller
 * supplies, so one writer can be reused. Each simplePrepare method writes the same bytes into a
 * new writer and returns it. The numbers and field order must match what MasterToSlaveReceiver
 * reads.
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
	public class MasterToSlaveSender
	{
		public static void prepareAccept( uint Id__, MessageWriter writer_ ) 
		{
			// reset discards anything written earlier, so the writer holds only this message. The
			// simplePrepare versions skip it because their writer is new.
			writer_.reset();

			writer_.writeMessageType(0);
			writer_.write_uint32(Id__);
		}

		public static MessageWriter simplePrepareAccept( uint Id__ )
		{
			MessageWriter writer = new MessageWriter();
			writer.writeMessageType(0);
			writer.write_uint32(Id__);
			return writer;
		}

		public static void prepareReject( string Reason__, MessageWriter writer_ ) 
		{
			writer_.reset();

			writer_.writeMessageType(1);
			writer_.write_String(Reason__);
		}

		public static MessageWriter simplePrepareReject( string Reason__ )
		{
			MessageWriter writer = new MessageWriter();
			writer.writeMessageType(1);
			writer.write_String(Reason__);
			return writer;
		}

		public static void prepareServerIntroduce( ServerInfoList Info__, MessageWriter writer_ ) 
		{
			writer_.reset();

			writer_.writeMessageType(2);
			// The list writes its own 16-bit count and its entries after the type number.
			Info__.writeToStream(writer_);
		}

		public static MessageWriter simplePrepareServerIntroduce( ServerInfoList Info__ )
		{
			MessageWriter writer = new MessageWriter();
			writer.writeMessageType(2);
			Info__.writeToStream(writer);
			return writer;
		}

		public static void prepareKeepAlive( MessageWriter writer_ ) 
		{
			writer_.reset();

			writer_.writeMessageType(3);
		}

		public static MessageWriter simplePrepareKeepAlive()
		{
			MessageWriter writer = new MessageWriter();
			writer.writeMessageType(3);
			return writer;
		}

		private static ILogger logger_ = LogManager.GetLogger( "Core.Server.MasterToSlave" );
	}
}
