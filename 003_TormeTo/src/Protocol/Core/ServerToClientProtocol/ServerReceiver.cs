/*
 * Decodes the messages ServerSender writes. It reads the type tag, then reads that message's
 * fields in ServerSender's order, and then calls the matching method on the IServerReceiver given
 * to the constructor. A tag outside 0 to 6 matches no case, which leaves the rest of the reader
 * unread and calls nothing. Each case's local names get another underscore because a switch shares
 * one scope across all its cases.
 */
using System;
using TormeTo.Logging;
using TormeTo.DataTypes;
using TormeTo.Protocol.Core.ServerToClientProtocol;

namespace TormeTo.Protocol.Core.ServerToClientProtocol
{
	public class ServerReceiver : IProtocolReceiver
	{
		private static ILogger logger_ = LogManager.GetLogger("Core.Client.S2C");
		private IServerReceiver ServerReceiver_;
		public ServerReceiver(IServerReceiver ServerReceiver__)
		{
			ServerReceiver_ = ServerReceiver__;
		}
		public void receive(MessageReader reader_)
		{
			ushort t = reader_.readMessageType();
			switch (t)
			{
				// Welcome carries three 64-bit values, which are passed to onWelcome in the order
				// they are read.
				case 0:
					ulong param1 = 0;
					ulong param2 = 0;
					ulong param3 = 0;
					param1 = reader_.read_uint64();
					param2 = reader_.read_uint64();
					param3 = reader_.read_uint64();
					ServerReceiver_.onWelcome(param1, param2, param3);
				break;
				case 1:
					RawData param1_ = null;
					ulong param2_ = 0;
					param1_ = reader_.read_RawData();
					param2_ = reader_.read_uint64();
					ServerReceiver_.onSystemMessage(param1_, param2_);
				break;
				case 2:
					uint param1__ = 0;
					RawData param2__ = null;
					ulong param3__ = 0;
					param1__ = reader_.read_uint32();
					param2__ = reader_.read_RawData();
					param3__ = reader_.read_uint64();
					ServerReceiver_.onDirectSystemMessage(param1__, param2__, param3__);
				break;
				// Cases 3 and 4 read the same layouts as cases 1 and 2. They differ only in their
				// tag and in which callback receives the data.
				case 3:
					RawData param1___ = null;
					ulong param2___ = 0;
					param1___ = reader_.read_RawData();
					param2___ = reader_.read_uint64();
					ServerReceiver_.onUnQueuedSystemMessage(param1___, param2___);
				break;
				case 4:
					uint param1____ = 0;
					RawData param2____ = null;
					ulong param3____ = 0;
					param1____ = reader_.read_uint32();
					param2____ = reader_.read_RawData();
					param3____ = reader_.read_uint64();
					ServerReceiver_.onUnQueuedDirectSystemMessage(param1____, param2____, param3____);
				break;
				// Case 5 reads a 64-bit source before the payload, where case 2 reads a 32-bit
				// value in that position.
				case 5:
					ulong param1_____ = 0;
					RawData param2_____ = null;
					ulong param3_____ = 0;
					param1_____ = reader_.read_uint64();
					param2_____ = reader_.read_RawData();
					param3_____ = reader_.read_uint64();
					ServerReceiver_.onClientToClientMessage(param1_____, param2_____, param3_____);
				break;
				// Case 6 reads a string reason and then the 64-bit message number.
				case 6:
					string param1______ = null;
					ulong param2______ = 0;
					param1______ = reader_.read_String();
					param2______ = reader_.read_uint64();
					ServerReceiver_.onForceDisconnect(param1______, param2______);
				break;
			}
		}
	}
}
