/*
 * Connection that connects to a peer, sends ByteData and reports whether the send succeeded, and
 * passes its events to a set handler.
 */
using TormeTo.Networking.LowLevel;
namespace TormeTo.Networking.LowLevel
{
	public interface IConnection
	{
		void connect(string peerEp);
		bool send(ByteData data);
		void disconnect();
		string getRemoteAddress();
		void initConnection();
		void setHandler(IConnectionEventHandler handler);
	}
}
