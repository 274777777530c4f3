/*
 * Receives a welcome carrying id, secret and last client message number, plus system, direct,
 * unqueued, client-to-client and forced-disconnect messages. Every message except the welcome
 * carries a msgNo.
 */
using TormeTo.DataTypes;
namespace TormeTo.Protocol.Core.ServerToClientProtocol
{
	public interface IServerReceiver
	{
		void onWelcome(ulong Id__, ulong Secret__, ulong lastClientMsgNo__);
		void onSystemMessage(RawData element__, ulong msgNo__);
		void onDirectSystemMessage(uint Sender__, RawData element__, ulong msgNo__);
		void onUnQueuedSystemMessage(RawData element__, ulong msgNo__);
		void onUnQueuedDirectSystemMessage(uint Sender__, RawData element__, ulong msgNo__);
		void onClientToClientMessage(ulong Source__, RawData element__, ulong msgNo__);
		void onForceDisconnect(string Reason__, ulong msgNo__);
	}
}
