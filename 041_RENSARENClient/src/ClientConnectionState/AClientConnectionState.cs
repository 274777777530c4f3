using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.ClientConnectionState
{
	/// <summary>
	/// Base of the connection states. The owner forwards every client event to the current state;
	/// an event a state does not override is only logged and leaves the state as it is
	/// (overrides may call the base to log it too). States
	/// switch through <see cref="StateOwner"/> and create their successors with
	/// <see cref="StateFactory"/>.
	/// </summary>
	public abstract class AClientConnectionState
	{
		protected AClientConnectionState(IStateMachineInternals stateOwner, StateFactory stateFactory)
		{
			StateOwner = stateOwner;
			StateFactory = stateFactory;
		}

		protected IStateMachineInternals StateOwner { get; private set; }

		protected StateFactory StateFactory { get; private set; }

		/// <summary>
		/// Only the connected state answers true.
		/// </summary>
		public virtual bool IsConnected
		{
			get { return false; }
		}

		public virtual void OnStateEntered()
		{
			Logger.Info("{0} entered", GetType().Name);
		}

		public virtual void OnStateExited()
		{
			Logger.Info("{0} exited", GetType().Name);
		}

		public virtual void OnConnect(IGameClientConnection clientConnection)
		{
			Logger.Info("{0}.OnConnect() received", GetType().Name);
		}

		public virtual void OnDisconnect()
		{
			Logger.Info("{0}.OnDisconnect() received", GetType().Name);
		}

		public virtual void OnConnectionFailed()
		{
			Logger.Info("{0}.OnConnectionFailed() received", GetType().Name);
		}

		public virtual void OnConnectionRejected(string reason)
		{
			Logger.Info("{0}.OnConnectionRejected({1}) received", GetType().Name, reason);
		}

		public virtual void OnReconnected()
		{
			Logger.Info("{0}.OnReconnected() received", GetType().Name);
		}
	}
}
