/*
 * Listener that is opened by name and closed, and reports accepted connections to its settable
 * Handler.
 */
namespace TormeTo.Networking.LowLevel
{
	public interface IAcceptor
	{
		IAcceptorEventHandler Handler {
			get;
			set;
		}
		void open(string name);
		void close();
	}
}
