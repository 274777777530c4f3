/*
 * Decodes the messages ClientSender writes. It reads the type tag and then that message's fields
 * in the order ClientSender writes them. It passes the fields to the matching callback on the
 * IClientReceiver given to the constructor. A tag outside 0 to 3 matches no case, so nothing more
 * is read and no callback runs.
 */
using System;
using TormeTo.Logging;
using TormeTo.DataTypes;
using TormeTo.Protocol.Core.ServerToClientProtocol;

namespace TormeTo.Protocol.Core.ServerToClientProtocol
{
	public class ClientReceiver : IProtocolReceiver
	{
		private static ILogger logger_ = LogManager.GetLogger("Core.Server.S2C");
		private IClientReceiver ClientReceiver_;
		public ClientReceiver(IClientReceiver ClientReceiver__)
		{
			ClientReceiver_ = ClientReceiver__;
		}
		public void receive(MessageReader reader_)
		{
			ushort t = reader_.readMessageType();
			switch (t)
			{
				case 0:
					// Hello has no fields, so nothing is read after the tag.
					ClientReceiver_.onHello();
				break;
				case 1:
					// C# gives the whole switch block a single scope, so the locals of every case
					// must have distinct names. That is why each later case adds more underscores.
					// Each local's initial value is overwritten by a read before it is used.
					ulong param1 = 0;
					ulong param2 = 0;
					ulong param3 = 0;
					param1 = reader_.read_uint64();
					param2 = reader_.read_uint64();
					param3 = reader_.read_uint64();
					ClientReceiver_.onHelloAgain(param1, param2, param3);
				break;
				case 2:
					RawData param1_ = null;
					ulong param2_ = 0;
					param1_ = reader_.read_RawData();
					param2_ = reader_.read_uint64();
					ClientReceiver_.onSystemMessage(param1_, param2_);
				break;
				case 3:
					uint param1__ = 0;
					RawData param2__ = null;
					ulong param3__ = 0;
					param1__ = reader_.read_uint32();
					param2__ = reader_.read_RawData();
					param3__ = reader_.read_uint64();
					ClientReceiver_.onDirectSystemMessage(param1__, param2__, param3__);
				break;
			}
		}
	}
}
