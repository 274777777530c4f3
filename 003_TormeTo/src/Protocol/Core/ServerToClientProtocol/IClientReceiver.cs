/*
 * Receives hello, a hello-again resuming with id, secret and last server message number, and
 * numbered system messages.
 */
using TormeTo.DataTypes;
namespace TormeTo.Protocol.Core.ServerToClientProtocol
{
	public interface IClientReceiver
	{
		void onHello();
		void onHelloAgain(ulong Id__, ulong Secret__, ulong lastServerMsgNo__);
		void onSystemMessage(RawData element__, ulong msgNo__);
		void onDirectSystemMessage(uint Server__, RawData element__, ulong msgNo__);
	}
}
