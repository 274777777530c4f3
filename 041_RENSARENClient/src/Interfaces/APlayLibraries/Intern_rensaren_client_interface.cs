/*
 * Adapts an internal client library to this client's interfaces.
 * AccountCommunicationObjectListEnumerator wraps an enumerator of internal account objects and
 * hands out each element's external interface. ClientSkeleton builds a DesignedClient around
 * itself and forwards every control call (start, switch, reconnect, stop, event firing, time,
 * logging) to it. Incoming connection callbacks arrive through the onIntern* methods. Each one
 * goes to the instance event if it has subscribers, else to the matching static event, else to an
 * overridable method.
 */
using System.Collections.Generic;
using TormeTo.Logging;
using PrilaVik.Generated.Intern;
using System;
using RENSAREN.Client.Interfaces.AccountSystem;
using RENSAREN.Client.Interfaces.Movement;
using PrilaVik.Generated.Intern.Client;
namespace RENSAREN.Client.Interfaces.APlayLibraries {
    /// <summary>
    /// Every enumerator member delegates to the wrapped enumerator, so position, Reset behaviour
    /// and Dispose all belong to the inner sequence. Only Current changes, converting each element
    /// on read.
    /// </summary>
    public class AccountCommunicationObjectListEnumerator : System.Collections.Generic.IEnumerator<RENSAREN.Client.Interfaces.APlayLibraries.IAccountCommunicationObject> {
        /// <summary>
        /// Stays null if the constructor receives null, in which case every member of this
        /// enumerator throws NullReferenceException.
        /// </summary>
        private System.Collections.Generic.IEnumerator<PrilaVik.Generated.Intern.Client.__AccountCommunicationObject> intern = null;
        public AccountCommunicationObjectListEnumerator(System.Collections.Generic.IEnumerator<PrilaVik.Generated.Intern.Client.__AccountCommunicationObject> intern) {
            this.intern = intern;
        }
        /// <summary>
        /// The explicit cast throws InvalidCastException if __GetExternAccountCommunicationObject
        /// returns an object that does not implement IAccountCommunicationObject.
        /// </summary>
        public RENSAREN.Client.Interfaces.APlayLibraries.IAccountCommunicationObject Current {
            get {
                // The "?." yields null rather than throwing when the inner element
                // is null, so callers may see null entries while enumerating.
                return (RENSAREN.Client.Interfaces.APlayLibraries.IAccountCommunicationObject)intern.Current?.__GetExternAccountCommunicationObject();
            }
        }
        /// <summary>
        /// Disposing this wrapper disposes the inner enumerator too, so the wrapper owns it once
        /// constructed.
        /// </summary>
        public void Dispose() {
            intern.Dispose();
        }
        /// <summary>
        /// The non-generic Current returns the same converted element as the typed property.
        /// </summary>
        object System.Collections.IEnumerator.Current { get { return Current; } }
        public bool MoveNext() {
            return intern.MoveNext();
        }
        public void Reset() {
            intern.Reset();
        }
    }
    /// <summary>
    /// Subclasses must implement onConnect, onDisconnect and onConnectionFailed. The other
    /// callbacks have logging defaults that can be overridden or bypassed through the events.
    /// </summary>
    public abstract class ClientSkeleton: RENSAREN.Client.Interfaces.APlayLibraries.IClientEvents, PrilaVik.Generated.Intern.Client.IDesignedClient {
        public event RENSAREN.Client.Interfaces.APlayLibraries.Delegates.void_IGameClientConnection ConnectEventHandler;
        /// <summary>
        /// Static events are shared by all ClientSkeleton instances and receive the raising
        /// instance as the last argument, so one handler can serve several clients.
        /// </summary>
        public static event RENSAREN.Client.Interfaces.APlayLibraries.Delegates.void_IGameClientConnection_ClientSkeleton StaticConnectEventHandler;
        public event RENSAREN.Client.Interfaces.APlayLibraries.Delegates.void_IGameClientConnection ConnectionSwitchEventHandler;
        public static event RENSAREN.Client.Interfaces.APlayLibraries.Delegates.void_IGameClientConnection_ClientSkeleton StaticConnectionSwitchEventHandler;
        public event RENSAREN.Client.Interfaces.APlayLibraries.Delegates.void_ ReconnectEventHandler;
        public static event RENSAREN.Client.Interfaces.APlayLibraries.Delegates.void_ClientSkeleton StaticReconnectEventHandler;
        public event RENSAREN.Client.Interfaces.APlayLibraries.Delegates.void_ DisconnectEventHandler;
        public static event RENSAREN.Client.Interfaces.APlayLibraries.Delegates.void_ClientSkeleton StaticDisconnectEventHandler;
        public event RENSAREN.Client.Interfaces.APlayLibraries.Delegates.void_ ConnectionFailedEventHandler;
        public static event RENSAREN.Client.Interfaces.APlayLibraries.Delegates.void_ClientSkeleton StaticConnectionFailedEventHandler;
        public event RENSAREN.Client.Interfaces.APlayLibraries.Delegates.void_String ConnectionRejectedEventHandler;
        public static event RENSAREN.Client.Interfaces.APlayLibraries.Delegates.void_String_ClientSkeleton StaticConnectionRejectedEventHandler;
        /// <summary>
        /// Set once in the constructor and never reassigned in this class; all forwarding members
        /// below rely on it.
        /// </summary>
        private PrilaVik.Generated.Intern.Client.IDesignedClientImpl impl = null;
        public abstract void onConnect(RENSAREN.Client.Interfaces.APlayLibraries.IGameClientConnection clientObject);
        public abstract void onDisconnect();
        public abstract void onConnectionFailed();
        public ClientSkeleton() {
            // The wrapper receives this instance as its IDesignedClient, tying the skeleton and
            // its implementation together for the object's lifetime.
            PrilaVik.Generated.Intern.Client.DesignedClient impl = new PrilaVik.Generated.Intern.Client.DesignedClient(this);
            this.impl = impl;
        }
        /// <summary>
        /// The "as" cast succeeds because the constructor always stores a DesignedClient; if impl
        /// held another type, the cast would yield null and the assignment would throw.
        /// </summary>
        public void SetFactory(PrilaVik.Generated.Intern.Client.IUserClassFactory factory) {
            (impl as PrilaVik.Generated.Intern.Client.DesignedClient).Factory = factory;
        }
        /// <summary>
        /// Only one target runs. For example, with no instance subscribers and one static
        /// subscriber, the static handler gets (connection, this) and onConnect is skipped. The
        /// casts throw InvalidCastException if the event object does not implement
        /// IGameClientConnection.
        /// </summary>
        public void onInternConnect(PrilaVik.Generated.Intern.Client.__IGameClientConnectionAPEvents clientObject) {
            if(ConnectEventHandler != null) ConnectEventHandler((RENSAREN.Client.Interfaces.APlayLibraries.IGameClientConnection)clientObject);
            else if(StaticConnectEventHandler != null) StaticConnectEventHandler((RENSAREN.Client.Interfaces.APlayLibraries.IGameClientConnection)clientObject, this);
            else onConnect((RENSAREN.Client.Interfaces.APlayLibraries.IGameClientConnection)clientObject);
        }
        /// <summary>
        /// The default only logs an INFO message; override it, or subscribe to an event, to act on
        /// a switch.
        /// </summary>
        public virtual void onConnectionSwitch(RENSAREN.Client.Interfaces.APlayLibraries.IGameClientConnection clientObject) {
            TormeTo.Logging.Logger.LogDesigned(TormeTo.Logging.Logger.Severity.INFO, "onConnectionSwitch received", "Client.Designed");
        }
        /// <summary>
        /// Uses the same precedence as onInternConnect: instance event, then static event, then the
        /// virtual method.
        /// </summary>
        public void onInternConnectionSwitch(PrilaVik.Generated.Intern.Client.__IGameClientConnectionAPEvents clientObject) {
            if(ConnectionSwitchEventHandler != null) ConnectionSwitchEventHandler((RENSAREN.Client.Interfaces.APlayLibraries.IGameClientConnection)clientObject);
            else if(StaticConnectionSwitchEventHandler != null) StaticConnectionSwitchEventHandler((RENSAREN.Client.Interfaces.APlayLibraries.IGameClientConnection)clientObject, this);
            else onConnectionSwitch((RENSAREN.Client.Interfaces.APlayLibraries.IGameClientConnection)clientObject);
        }
        public virtual void onReconnect() {
            TormeTo.Logging.Logger.LogDesigned(TormeTo.Logging.Logger.Severity.INFO, "onReconnect received", "Client.Designed");
        }
        /// <summary>
        /// With no subscribers, the call falls back to onReconnect, whose default only logs.
        /// </summary>
        public void onInternReconnect() {
            if(ReconnectEventHandler != null) ReconnectEventHandler();
            else if(StaticReconnectEventHandler != null) StaticReconnectEventHandler(this);
            else onReconnect();
        }
        /// <summary>
        /// The fallback is abstract, so with no subscribers the subclass's onDisconnect always
        /// runs.
        /// </summary>
        public void onInternDisconnect() {
            if(DisconnectEventHandler != null) DisconnectEventHandler();
            else if(StaticDisconnectEventHandler != null) StaticDisconnectEventHandler(this);
            else onDisconnect();
        }
        /// <summary>
        /// Like disconnect, the fallback reaches the subclass's required onConnectionFailed.
        /// </summary>
        public void onInternConnectionFailed() {
            if(ConnectionFailedEventHandler != null) ConnectionFailedEventHandler();
            else if(StaticConnectionFailedEventHandler != null) StaticConnectionFailedEventHandler(this);
            else onConnectionFailed();
        }
        /// <summary>
        /// The default logs a fixed message and does not include the reason text.
        /// </summary>
        public virtual void onConnectionRejected(string reason) {
            TormeTo.Logging.Logger.LogDesigned(TormeTo.Logging.Logger.Severity.INFO, "onConnectionRejected received", "Client.Designed");
        }
        /// <summary>
        /// The reason string is passed unchanged to whichever target is chosen, and static handlers
        /// also get the instance.
        /// </summary>
        public void onInternConnectionRejected(string reason) {
            if(ConnectionRejectedEventHandler != null) ConnectionRejectedEventHandler(reason);
            else if(StaticConnectionRejectedEventHandler != null) StaticConnectionRejectedEventHandler(reason, this);
            else onConnectionRejected(reason);
        }
        public string GetVersionString() {
            return impl.GetVersionString();
        }
        /// <summary>
        /// Start and the control members after it pass their arguments straight to impl. Their
        /// effects, return values and exceptions all come from that implementation.
        /// </summary>
        public void Start(string address) {
            impl.Start(address);
        }
        public void StartBalanced(string address) {
            impl.StartBalanced(address);
        }
        public void SwitchCloud(string address) {
            impl.SwitchCloud(address);
        }
        public void Reconnect() {
            impl.Reconnect();
        }
        public void SwitchBalancedCloud(string address) {
            impl.SwitchBalancedCloud(address);
        }
        public void EnableEventQueue(bool enable) {
            impl.EnableEventQueue(enable);
        }
        public void Stop() {
            impl.Stop();
        }
        /// <summary>
        /// Returns impl's result unchanged.
        /// </summary>
        public bool FireEvent() {
            return impl.FireEvent();
        }
        public System.DateTime GetSyncedTime() {
            return impl.GetSyncedTime();
        }
        public void SetExternLogger(TormeTo.Logging.IExternLogger logger) {
            impl.SetExternLogger(logger);
        }
    }
}
