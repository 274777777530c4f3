using System;

using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Core.Compability.Interfaces.Communication;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.APlayIntegration
{
	/// <summary>
	/// The APlay game client as the rest of the client sees it: connect and stop, the connection
	/// callbacks as C# events, and a per-frame update that delivers pending APlay callbacks.
	/// </summary>
	public interface IAPlayGameClient : IUpdatableSystem, IDisconnectableClient
	{
		void Start(string address);
		void StartBalanced(string address);
		void Stop();

		event Action<IGameClientConnection> OnConnected;
		event Action<IGameClientConnection> OnConnectionSwitched;
		event Action OnReconnected;
		event Action OnDisconnected;
		event Action OnConnectionFailed;
		event Action<string> OnConnectionRejected;
	}
}
