/*
 * A slave's hello, carrying its server info, version and protocol hash.
 */
namespace TormeTo.Protocol.Core.ServerToServerProtocol
{
	public interface ISlaveToMasterReceiver
	{
		void onHello(ServerInfo Info__, string APVersion__, string ProtocolHash__);
	}
}
