/*
 * Builds the four server-to-server messages, each as a type number followed by its fields, in the
 * order ServerToServerReceiver reads them. Each message has a prepare form that resets and fills a
 * writer the caller supplies, so one writer can be reused. Each also has a simplePrepare form that
 * returns a new writer holding the same bytes.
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
	public class ServerToServerSender
	{
		public static void prepareHello( ServerInfo Info__, MessageWriter writer_ ) 
		{
			writer_.reset();

			writer_.writeMessageType(0);
			// ServerInfo writes its id and both endpoints after the type number.
			Info__.writeToStream(writer_);
		}

		public static MessageWriter simplePrepareHello( ServerInfo Info__ )
		{
			MessageWriter writer = new MessageWriter();
			writer.writeMessageType(0);
			Info__.writeToStream(writer);
			return writer;
		}

		public static void prepareSystemMessage( RawData element__, MessageWriter writer_ ) 
		{
			writer_.reset();

			writer_.writeMessageType(1);
			writer_.write_RawData(element__);
		}

		public static MessageWriter simplePrepareSystemMessage( RawData element__ )
		{
			MessageWriter writer = new MessageWriter();
			writer.writeMessageType(1);
			writer.write_RawData(element__);
			return writer;
		}

		public static void prepareRelayClientMessage( ulong SenderId__, RawData Message__, MessageWriter writer_ ) 
		{
			writer_.reset();

			writer_.writeMessageType(2);
			// Type 2 writes the 64-bit id before the raw payload. Swapping them would make the
			// receiver read payload bytes as the id.
			writer_.write_uint64(SenderId__);
			writer_.write_RawData(Message__);
		}

		public static MessageWriter simplePrepareRelayClientMessage( ulong SenderId__, RawData Message__ )
		{
			MessageWriter writer = new MessageWriter();
			writer.writeMessageType(2);
			writer.write_uint64(SenderId__);
			writer.write_RawData(Message__);
			return writer;
		}

		public static void prepareRelaySendToClientMessage( ulong SenderId__, RawData Message__, MessageWriter writer_ ) 
		{
			writer_.reset();

			// Type 3 uses the same layout as type 2 and differs only in its type number, so the
			// receiver tells the two apart by that number alone.
			writer_.writeMessageType(3);
			writer_.write_uint64(SenderId__);
			writer_.write_RawData(Message__);
		}

		public static MessageWriter simplePrepareRelaySendToClientMessage( ulong SenderId__, RawData Message__ )
		{
			MessageWriter writer = new MessageWriter();
			writer.writeMessageType(3);
			writer.write_uint64(SenderId__);
			writer.write_RawData(Message__);
			return writer;
		}

		private static ILogger logger_ = LogManager.GetLogger( "Core.Server.ServerToServer" );
	}
}
