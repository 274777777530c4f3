/*
 * Writes the messages that ClientReceiver decodes, using tags 0 to 3. Each message has a prepare
 * method that resets and fills the caller's writer and a simplePrepare method that returns a new
 * writer with the same content. These tags are separate from ServerSender's: SystemMessage is tag
 * 2 here but tag 1 there.
 */
using System;
using TormeTo.Logging;
using TormeTo.DataTypes;
using TormeTo.Protocol.Core.ServerToClientProtocol;

namespace TormeTo.Protocol.Core.ServerToClientProtocol
{
public class ClientSender
{
	private static ILogger logger_ = LogManager.GetLogger("Core.Client.S2C");
	public static void prepareHello(MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(0);
	}
	public static MessageWriter simplePrepareHello()
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(0);
		return writer_;
	}
	/// <summary>
	/// Writes Id, Secret and lastServerMsgNo as three 64-bit values. ClientReceiver passes them to
	/// onHelloAgain in that order, so changing the order here silently scrambles them on the other
	/// side.
	/// </summary>
	public static void prepareHelloAgain(System.UInt64 Id__, System.UInt64 Secret__, System.UInt64 lastServerMsgNo__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(1);
		writer_.write_uint64(Id__);
		writer_.write_uint64(Secret__);
		writer_.write_uint64(lastServerMsgNo__);
	}
	public static MessageWriter simplePrepareHelloAgain(System.UInt64 Id__, System.UInt64 Secret__, System.UInt64 lastServerMsgNo__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(1);
		writer_.write_uint64(Id__);
		writer_.write_uint64(Secret__);
		writer_.write_uint64(lastServerMsgNo__);
		return writer_;
	}
	/// <summary>
	/// Tags 2 and 3 both end with the 64-bit msgNo. Tag 2 puts the RawData payload first.
	/// </summary>
	public static void prepareSystemMessage(RawData element__, System.UInt64 msgNo__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(2);
		writer_.write_RawData(element__);
		writer_.write_uint64(msgNo__);
	}
	public static MessageWriter simplePrepareSystemMessage(RawData element__, System.UInt64 msgNo__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(2);
		writer_.write_RawData(element__);
		writer_.write_uint64(msgNo__);
		return writer_;
	}
	/// <summary>
	/// The 32-bit Server value comes before the payload. ClientReceiver reads a uint32 here, so the
	/// width must stay the same on both sides.
	/// </summary>
	public static void prepareDirectSystemMessage(System.UInt32 Server__, RawData element__, System.UInt64 msgNo__, MessageWriter writer_)
	{
		writer_.reset();
		writer_.writeMessageType(3);
		writer_.write_uint32(Server__);
		writer_.write_RawData(element__);
		writer_.write_uint64(msgNo__);
	}
	public static MessageWriter simplePrepareDirectSystemMessage(System.UInt32 Server__, RawData element__, System.UInt64 msgNo__)
	{
		MessageWriter writer_ = new MessageWriter();
		writer_.writeMessageType(3);
		writer_.write_uint32(Server__);
		writer_.write_RawData(element__);
		writer_.write_uint64(msgNo__);
		return writer_;
	}
}
}
