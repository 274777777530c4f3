/*
 * Called with every connection that an IAcceptor accepts.
 */
namespace TormeTo.Networking.LowLevel
{
	public interface IAcceptorEventHandler
	{
		void onAccept(IConnection connection);
	}
}
