/*
 * StateMachineDispatcher relays each connection-state callback to the observers registered through
 * AddObserver, using Apply. Because it implements the same observer interface, the state machine
 * can treat it as a single observer. Only TryConnectFallback returns a value, and it combines
 * every observer's answer.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Client.Interfaces.ClientConnectionState;

namespace RENSAREN.Client.ClientConnectionState
{
    public sealed class StateMachineDispatcher : IClientConnectionStateMachineObserver
    {
        private readonly List<IClientConnectionStateMachineObserver> mObservers = new List<IClientConnectionStateMachineObserver>();

        public void OnConnected(IGameClientConnection gameClientConnection)
        {
            mObservers.Apply(o => o.OnConnected(gameClientConnection));
        }

        public void OnReconnectableDisconnect()
        {
            mObservers.Apply(o => o.OnReconnectableDisconnect());
        }

        public void OnReconnect()
        {
            mObservers.Apply(o => o.OnReconnect());
        }

        public void OnPermanentDisconnect(string disconnectMessage)
        {
            mObservers.Apply(o => o.OnPermanentDisconnect(disconnectMessage));
        }

        public void AddObserver(IClientConnectionStateMachineObserver observer)
        {
            mObservers.Add(observer);
        }

        /// <summary>
        /// LINQ All stops at the first observer that returns false, so later observers are not
        /// asked. With no observers it returns true.
        /// </summary>
        public bool TryConnectFallback()
        {
            return mObservers.All(o => o.TryConnectFallback());
        }
    }
}
