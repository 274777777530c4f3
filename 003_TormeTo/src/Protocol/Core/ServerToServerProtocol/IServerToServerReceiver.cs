/*
 * Server-to-server hello with server info, system messages, and relays of raw messages tagged with
 * a sender id.
 */
using TormeTo.DataTypes;
namespace TormeTo.Protocol.Core.ServerToServerProtocol
{
	public interface IServerToServerReceiver
	{
		void onHello(ServerInfo Info__);
		void onSystemMessage(RawData element__);
		void onRelayClientMessage(ulong SenderId__, RawData Message__);
		void onRelaySendToClientMessage(ulong SenderId__, RawData Message__);
	}
}
