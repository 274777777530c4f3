/*
 * Five server roles, numbered from 1 (ClientAccessServer) to 5 (LocationServer).
 */
namespace TormeTo.Protocol.PrilaVikLevel
{
	public enum ServerType
	{
		ClientAccessServer = 1,
		LogicServer,
		DataServer,
		GroupServer,
		LocationServer
	}
}
