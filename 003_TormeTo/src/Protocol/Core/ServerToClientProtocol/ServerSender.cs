/*
 * Writes the messages that ServerReceiver decodes, using tags 0 to 6. Each message has a prepare
 * method that resets and fills a writer the caller supplies and a simplePrepare method that fills
 * and returns a new writer. The two methods of a pair write the same bytes. The tag numbers apply
 * only in this direction, so the same name can carry a different tag in ClientSender. Every
 * message after Welcome ends with a 64-bit msgNo. That msgNo is passed as the last argument of its
 * receiver callback.
 */
using System;
using TormeTo.Logging;
using TormeTo.DataTypes;
using TormeTo.Protocol.Core.ServerToClientProtocol;

namespace TormeTo.Protocol.Core.ServerToClientProtocol
{
public class ServerSender
{
	private static ILogger logger_ = LogManager.GetLogger("Core.Server.S2C");
	/// <summary>
	/// Tag 0 writes Id, Secret and lastClientMsgNo as three uint64 values, mirroring ClientSender's
	/// HelloAgain with the client-side counter in place of the server-side one. Keep the order in
	/// step with onWelcome.
	/// </summary>
	public static void prepareWelcome(System.UInt64 Id__, System.UInt64 Secret__, System.UInt64 lastClientMsgNo__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(0);
		writer_.write_uint64(Id__);
		writer_.write_uint64(Secret__);
		writer_.write_uint64(lastClientMsgNo__);
	}
	public static MessageWriter simplePrepareWelcome(System.UInt64 Id__, System.UInt64 Secret__, System.UInt64 lastClientMsgNo__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(0);
		writer_.write_uint64(Id__);
		writer_.write_uint64(Secret__);
		writer_.write_uint64(lastClientMsgNo__);
		return writer_;
	}
	/// <summary>
	/// Tag 1: the RawData payload and then msgNo.
	/// </summary>
	public static void prepareSystemMessage(RawData element__, System.UInt64 msgNo__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(1);
		writer_.write_RawData(element__);
		writer_.write_uint64(msgNo__);
	}
	public static MessageWriter simplePrepareSystemMessage(RawData element__, System.UInt64 msgNo__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(1);
		writer_.write_RawData(element__);
		writer_.write_uint64(msgNo__);
		return writer_;
	}
	/// <summary>
	/// Tag 2 adds a 32-bit Sender before the payload. ServerReceiver reads a uint32 here, so the
	/// width must match.
	/// </summary>
	public static void prepareDirectSystemMessage(System.UInt32 Sender__, RawData element__, System.UInt64 msgNo__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(2);
		writer_.write_uint32(Sender__);
		writer_.write_RawData(element__);
		writer_.write_uint64(msgNo__);
	}
	public static MessageWriter simplePrepareDirectSystemMessage(System.UInt32 Sender__, RawData element__, System.UInt64 msgNo__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(2);
		writer_.write_uint32(Sender__);
		writer_.write_RawData(element__);
		writer_.write_uint64(msgNo__);
		return writer_;
	}
	/// <summary>
	/// Tags 3 and 4 copy the layouts of tags 1 and 2 exactly. Only the tag sends them to the
	/// UnQueued callbacks instead of the regular ones.
	/// </summary>
	public static void prepareUnQueuedSystemMessage(RawData element__, System.UInt64 msgNo__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(3);
		writer_.write_RawData(element__);
		writer_.write_uint64(msgNo__);
	}
	public static MessageWriter simplePrepareUnQueuedSystemMessage(RawData element__, System.UInt64 msgNo__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(3);
		writer_.write_RawData(element__);
		writer_.write_uint64(msgNo__);
		return writer_;
	}
	public static void prepareUnQueuedDirectSystemMessage(System.UInt32 Sender__, RawData element__, System.UInt64 msgNo__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(4);
		writer_.write_uint32(Sender__);
		writer_.write_RawData(element__);
		writer_.write_uint64(msgNo__);
	}
	public static MessageWriter simplePrepareUnQueuedDirectSystemMessage(System.UInt32 Sender__, RawData element__, System.UInt64 msgNo__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(4);
		writer_.write_uint32(Sender__);
		writer_.write_RawData(element__);
		writer_.write_uint64(msgNo__);
		return writer_;
	}
	/// <summary>
	/// Tag 5 uses a 64-bit Source in the position where tag 2 has its 32-bit Sender. Client ids
	/// elsewhere in this protocol are also 64-bit.
	/// </summary>
	public static void prepareClientToClientMessage(System.UInt64 Source__, RawData element__, System.UInt64 msgNo__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(5);
		writer_.write_uint64(Source__);
		writer_.write_RawData(element__);
		writer_.write_uint64(msgNo__);
	}
	public static MessageWriter simplePrepareClientToClientMessage(System.UInt64 Source__, RawData element__, System.UInt64 msgNo__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(5);
		writer_.write_uint64(Source__);
		writer_.write_RawData(element__);
		writer_.write_uint64(msgNo__);
		return writer_;
	}
	/// <summary>
	/// Tag 6 writes the Reason string with write_String and then msgNo. ServerReceiver reads them
	/// back with read_String and read_uint64 in that order.
	/// </summary>
	public static void prepareForceDisconnect(System.String Reason__, System.UInt64 msgNo__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(6);
		writer_.write_String(Reason__);
		writer_.write_uint64(msgNo__);
	}
	public static MessageWriter simplePrepareForceDisconnect(System.String Reason__, System.UInt64 msgNo__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(6);
		writer_.write_String(Reason__);
		writer_.write_uint64(msgNo__);
		return writer_;
	}
}
}
