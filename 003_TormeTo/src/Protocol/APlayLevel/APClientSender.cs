/*
 * Serializes each client-to-server message type in two forms: prepareX resets and refills a writer
 * the caller supplies, while simplePrepareX allocates a new MessageWriter and returns it. Both
 * forms write the message type followed by the fields in one fixed order, and APClientReceiver
 * reads them back in that same order, so a change to a layout here must be made in the receiver
 * too. The reset in the prepare form lets one writer be reused for many messages without leftover
 * bytes from the previous one. Composite arguments (EntityList, APDateTime) write themselves into
 * the writer instead of being written field by field. The class holds no state, and every method
 * is static.
 */
using TormeTo;
using TormeTo.Logging;
using TormeTo.DataTypes;
using TormeTo.Protocol;
using TormeTo.Protocol.APlayLevel;


namespace TormeTo.Protocol.APlayLevel
{
	/// <summary>
	/// Provides methods to send messages from a client to a server.
	/// </summary>
	public class APClientSender
	{
		private static readonly ILogger logger_ = LogManager.GetLogger("JalroRix.C2S");
		
		/// <summary>
		/// The reset must come first: without it, this message would be appended after whatever the
		/// writer still holds.
		/// </summary>
		public static void prepareHello(string APVersion__, string ProtocolHash__, byte Role__, MessageWriter writer_)
		{
			writer_.reset();
			writer_.writeMessageType((byte)E_ClientToServer.Hello);
			writer_.write_String(APVersion__);
			writer_.write_String(ProtocolHash__);
			writer_.write_uint8(Role__);
		}
		
		/// <summary>
		/// The writer is new, so no reset is needed; the caller owns the returned writer and its
		/// contents.
		/// </summary>
		public static MessageWriter simplePrepareHello(string APVersion__, string ProtocolHash__, byte Role__)
		{
			var messageWriter = new MessageWriter();
			messageWriter.writeMessageType((byte)E_ClientToServer.Hello);
			messageWriter.write_String(APVersion__);
			messageWriter.write_String(ProtocolHash__);
			messageWriter.write_uint8(Role__);
			return messageWriter;
		}

		/// <summary>
		/// Layout: uint64 entity, uint16 field, then the raw data, in the order the receiver reads
		/// them back.
		/// </summary>
		public static void prepareSharedFieldEvent(ulong Entity__, ushort Field__, RawData Data__, MessageWriter writer_)
		{
			writer_.reset();
			writer_.writeMessageType((byte)E_ClientToServer.SharedFieldEvent);
			writer_.write_uint64(Entity__);
			writer_.write_uint16(Field__);
			writer_.write_RawData(Data__);
		}
		
		public static MessageWriter simplePrepareSharedFieldEvent(ulong Entity__, ushort Field__, RawData Data__)
		{
			var messageWriter = new MessageWriter();
			messageWriter.writeMessageType((byte)E_ClientToServer.SharedFieldEvent);
			messageWriter.write_uint64(Entity__);
			messageWriter.write_uint16(Field__);
			messageWriter.write_RawData(Data__);
			return messageWriter;
		}

		/// <summary>
		/// Layout: uint32 return id, uint32 server target, uint64 client target, raw data; the two
		/// 32-bit and one 64-bit fields must stay in this order.
		/// </summary>
		public static void prepareReturnMessage(uint ReturnId__, uint ServerTarget__, ulong ClientTarget__, RawData Data__, MessageWriter writer_)
		{
			writer_.reset();
			writer_.writeMessageType((byte)E_ClientToServer.ReturnMessage);
			writer_.write_uint32(ReturnId__);
			writer_.write_uint32(ServerTarget__);
			writer_.write_uint64(ClientTarget__);
			writer_.write_RawData(Data__);
		}
		
		public static MessageWriter simplePrepareReturnMessage(uint ReturnId__, uint ServerTarget__, ulong ClientTarget__, RawData Data__)
		{
			var messageWriter = new MessageWriter();
			messageWriter.writeMessageType((byte)E_ClientToServer.ReturnMessage);
			messageWriter.write_uint32(ReturnId__);
			messageWriter.write_uint32(ServerTarget__);
			messageWriter.write_uint64(ClientTarget__);
			messageWriter.write_RawData(Data__);
			return messageWriter;
		}

		/// <summary>
		/// Same shape as a shared field event, but keyed by a uint16 type id instead of a uint64
		/// entity.
		/// </summary>
		public static void prepareStaticSharedFieldEvent(ushort TypeId__, ushort Field__, RawData Data__, MessageWriter writer_)
		{
			writer_.reset();
			writer_.writeMessageType((byte)E_ClientToServer.StaticSharedFieldEvent);
			writer_.write_uint16(TypeId__);
			writer_.write_uint16(Field__);
			writer_.write_RawData(Data__);
		}
		
		public static MessageWriter simplePrepareStaticSharedFieldEvent(ushort TypeId__, ushort Field__, RawData Data__)
		{
			var messageWriter = new MessageWriter();
			messageWriter.writeMessageType((byte)E_ClientToServer.StaticSharedFieldEvent);
			messageWriter.write_uint16(TypeId__);
			messageWriter.write_uint16(Field__);
			messageWriter.write_RawData(Data__);
			return messageWriter;
		}

		/// <summary>
		/// Only the uint64 entity id follows the type.
		/// </summary>
		public static void prepareSharedEntitySubscribe(ulong Entity__, MessageWriter writer_)
		{
			writer_.reset();
			writer_.writeMessageType((byte)E_ClientToServer.SharedEntitySubscribe);
			writer_.write_uint64(Entity__);
		}
		
		public static MessageWriter simplePrepareSharedEntitySubscribe(ulong Entity__)
		{
			var messageWriter = new MessageWriter();
			messageWriter.writeMessageType((byte)E_ClientToServer.SharedEntitySubscribe);
			messageWriter.write_uint64(Entity__);
			return messageWriter;
		}

		public static void prepareSharedEntityUnsubscribe(ulong Entity__, MessageWriter writer_)
		{
			writer_.reset();
			writer_.writeMessageType((byte)E_ClientToServer.SharedEntityUnsubscribe);
			writer_.write_uint64(Entity__);
		}
		
		public static MessageWriter simplePrepareSharedEntityUnsubscribe(ulong Entity__)
		{
			var messageWriter = new MessageWriter();
			messageWriter.writeMessageType((byte)E_ClientToServer.SharedEntityUnsubscribe);
			messageWriter.write_uint64(Entity__);
			return messageWriter;
		}

		/// <summary>
		/// The entity id is written first, then the EntityList serializes itself directly after it.
		/// </summary>
		public static void prepareSharedEntityUnsubscribeAll(ulong Entity__, EntityList SkippedEntities__, MessageWriter writer_)
		{
			writer_.reset();
			writer_.writeMessageType((byte)E_ClientToServer.SharedEntityUnsubscribeAll);
			writer_.write_uint64(Entity__);
			SkippedEntities__.writeToStream(writer_);
		}
		
		public static MessageWriter simplePrepareSharedEntityUnsubscribeAll(ulong Entity__, EntityList SkippedEntities__)
		{
			var messageWriter = new MessageWriter();
			messageWriter.writeMessageType((byte)E_ClientToServer.SharedEntityUnsubscribeAll);
			messageWriter.write_uint64(Entity__);
			SkippedEntities__.writeToStream(messageWriter);
			return messageWriter;
		}

		public static void prepareRequestLazyEntity(ulong Entity__, MessageWriter writer_)
		{
			writer_.reset();
			writer_.writeMessageType((byte)E_ClientToServer.RequestLazyEntity);
			writer_.write_uint64(Entity__);
		}
		
		public static MessageWriter simplePrepareRequestLazyEntity(ulong Entity__)
		{
			var messageWriter = new MessageWriter();
			messageWriter.writeMessageType((byte)E_ClientToServer.RequestLazyEntity);
			messageWriter.write_uint64(Entity__);
			return messageWriter;
		}

		/// <summary>
		/// A uint16 type is followed by the key string; the receiver reads them in the same order.
		/// </summary>
		public static void prepareRequestSearchable(ushort Type__, string Key__, MessageWriter writer_)
		{
			writer_.reset();
			writer_.writeMessageType((byte)E_ClientToServer.RequestSearchable);
			writer_.write_uint16(Type__);
			writer_.write_String(Key__);
		}
		
		public static MessageWriter simplePrepareRequestSearchable(ushort Type__, string Key__)
		{
			var messageWriter = new MessageWriter();
			messageWriter.writeMessageType((byte)E_ClientToServer.RequestSearchable);
			messageWriter.write_uint16(Type__);
			messageWriter.write_String(Key__);
			return messageWriter;
		}

		/// <summary>
		/// Layout: uint64 entity, uint16 type, raw data.
		/// </summary>
		public static void prepareRequestCreateSharedEntity(ulong Entity__, ushort Type__, RawData Data__, MessageWriter writer_)
		{
			writer_.reset();
			writer_.writeMessageType((byte)E_ClientToServer.RequestCreateSharedEntity);
			writer_.write_uint64(Entity__);
			writer_.write_uint16(Type__);
			writer_.write_RawData(Data__);
		}
		
		public static MessageWriter simplePrepareRequestCreateSharedEntity(ulong Entity__, ushort Type__, RawData Data__)
		{
			var messageWriter = new MessageWriter();
			messageWriter.writeMessageType((byte)E_ClientToServer.RequestCreateSharedEntity);
			messageWriter.write_uint64(Entity__);
			messageWriter.write_uint16(Type__);
			messageWriter.write_RawData(Data__);
			return messageWriter;
		}

		/// <summary>
		/// Only the type is written; the message has no payload.
		/// </summary>
		public static void prepareRequestIdRange(MessageWriter writer_)
		{
			writer_.reset();
			writer_.writeMessageType((byte)E_ClientToServer.RequestIdRange);
		}
		
		public static MessageWriter simplePrepareRequestIdRange()
		{
			var messageWriter = new MessageWriter();
			messageWriter.writeMessageType((byte)E_ClientToServer.RequestIdRange);
			return messageWriter;
		}

		/// <summary>
		/// The timestamp writes its own encoding after the type.
		/// </summary>
		public static void prepareNTPRequest(APDateTime T0__, MessageWriter writer_)
		{
			writer_.reset();
			writer_.writeMessageType((byte)E_ClientToServer.NTPRequest);
			T0__.writeToStream(writer_);
		}
		
		public static MessageWriter simplePrepareNTPRequest(APDateTime T0__)
		{
			var messageWriter = new MessageWriter();
			messageWriter.writeMessageType((byte)E_ClientToServer.NTPRequest);
			T0__.writeToStream(messageWriter);
			return messageWriter;
		}

		/// <summary>
		/// Type only, like RequestIdRange.
		/// </summary>
		public static void preparePing(MessageWriter writer_)
		{
			writer_.reset();
			writer_.writeMessageType((byte)E_ClientToServer.Ping);
		}
		
		public static MessageWriter simplePreparePing()
		{
			var messageWriter = new MessageWriter();
			messageWriter.writeMessageType((byte)E_ClientToServer.Ping);
			return messageWriter;
		}

		/// <summary>
		/// The raw data is the entire payload after the type.
		/// </summary>
		public static void prepareRecordEvent(RawData Data__, MessageWriter writer_)
		{
			writer_.reset();
			writer_.writeMessageType((byte)E_ClientToServer.RecordEvent);
			writer_.write_RawData(Data__);
		}
		
		public static MessageWriter simplePrepareRecordEvent(RawData Data__)
		{
			var messageWriter = new MessageWriter();
			messageWriter.writeMessageType((byte)E_ClientToServer.RecordEvent);
			messageWriter.write_RawData(Data__);
			return messageWriter;
		}
	}
}
