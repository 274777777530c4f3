/*
 * Receives an accept with an id or a reject with a reason, then server introductions and
 * keep-alives.
 */
namespace TormeTo.Protocol.Core.ServerToServerProtocol
{
	public interface IMasterToSlaveReceiver
	{
		void onAccept(uint Id__);
		void onReject(string Reason__);
		void onServerIntroduce(ServerInfoList Info__);
		void onKeepAlive();
	}
}
