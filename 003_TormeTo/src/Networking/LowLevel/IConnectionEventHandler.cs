/*
 * Connection callbacks: connected, connect failed, disconnected, and each received ByteData.
 */
namespace TormeTo.Networking.LowLevel
{
	public interface IConnectionEventHandler
	{
		void onConnect();
		void onConnectError();
		void onDisconnect();
		void onReceive(ByteData data);
	}
}
