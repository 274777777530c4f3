/*
 * Client-side wrappers for networked object types. Each wrapper gets its implementation object
 * from the pending initializer if there is one, or else from the factory, and forwards property
 * reads and calls to it. Every wrapper constructor registers the wrapper as the handler on that
 * implementation, so incoming notifications reach it. The game connection adds event dispatch:
 * each notification goes to an instance event if it has subscribers, else to a static event that
 * also receives the connection, else to an abstract method. Order matters for connections: the
 * base constructor chooses the implementation, and the derived constructor reuses that same
 * object.
 */
using UnityEngine;
using System;

using TormeTo;
using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries {
    /// <summary>
    /// Has no state and no members other than an empty constructor.
    /// </summary>
    public class APlayFactory {
        public APlayFactory() {}
    }

    #region Class __AccountCommunicationObject

    /// <summary>
    /// Abstract because it declares IAccountCommunicationObjectEvents but does not implement those
    /// events, so a subclass must supply them.
    /// </summary>
    public abstract class AccountCommunicationObjectSkeleton : IAccountCommunicationObjectSkeleton, IAccountCommunicationObjectImpl, IAccountCommunicationObjectEvents, __IAccountCommunicationObjectAPEvents {
        /// <summary>
        /// Starts null and is set once by the constructor. Every property and method below
        /// dereferences it.
        /// </summary>
        private __IAccountCommunicationObjectAPImpl implAccountCommunicationObject;

        public AccountCommunicationObjectSkeleton() {
            // A pending initializer object is adopted in place of a new one. The cast throws
            // InvalidCastException if that object does not implement
            // __IAccountCommunicationObjectAPImpl. The handler assignment then needs the concrete
            // __AccountCommunicationObject type, whichever source supplied it.
            if (APlayInitializer.GetInitializer() != null)
                setAccountCommunicationObjectObject((__IAccountCommunicationObjectAPImpl) APlayInitializer.GetInitializer());
            else 
                setAccountCommunicationObjectObject(APlayObjectFactory.CreateAccountCommunicationObjectImpl());
            
            ((__AccountCommunicationObject) getAccountCommunicationObjectObject()).AccountCommunicationObjectHandler = this;
        }

        /// <summary>
        /// Read through from the implementation on every access and never cached here, so it always
        /// reflects the implementation's current value.
        /// </summary>
        public virtual System.String SerializedAccountMetaData {
            get {
                return implAccountCommunicationObject.SerializedAccountMetaData;
            }
        }
        public virtual ulong APlayEntityId {
            get {
                return implAccountCommunicationObject.APlayEntityId;
            }
        }
        /// <summary>
        /// Returns whatever the implementation reports. The wrapper keeps no initialization flag of
        /// its own.
        /// </summary>
        public bool RequiresInit() {
            return implAccountCommunicationObject.RequiresInit();
        }
        /// <summary>
        /// Passes the JSON string through unchanged. Nothing is validated or parsed in this
        /// wrapper.
        /// </summary>
        public void LogStatisticsEvent(System.String JsonSerializedMessage__) {
            implAccountCommunicationObject.LogStatisticsEvent(JsonSerializedMessage__);
        }
        public __IAccountCommunicationObjectAPImpl getAccountCommunicationObjectObject() {
            return implAccountCommunicationObject;
        }
        /// <summary>
        /// Only replaces the field. The handler link on the new object is not set here, because
        /// registration happens only in the constructor.
        /// </summary>
        public void setAccountCommunicationObjectObject(__IAccountCommunicationObjectAPImpl impl) {
            implAccountCommunicationObject = impl;
        }
    }

    #endregion 

    #region Class __ActionResponse

    public class ActionResponse : IActionResponseSkeleton, IActionResponseImpl, __IActionResponseAPEvents {
        /// <summary>
        /// The outward event receiver for this response, null until someone assigns
        /// ActionResponseHandler. It is separate from the handler the constructor sets on the
        /// implementation.
        /// </summary>
        private IActionResponseEvents handler_;
        private __IActionResponseAPImpl implActionResponse;

        /// <summary>
        /// Follows the same choice as the account skeleton: the pending initializer first, then the
        /// factory. Afterwards the implementation's ActionResponseHandler points back at this
        /// wrapper.
        /// </summary>
        public ActionResponse() {
            if (APlayInitializer.GetInitializer() != null)
                setActionResponseObject((__IActionResponseAPImpl) APlayInitializer.GetInitializer());
            else 
                setActionResponseObject(APlayObjectFactory.CreateActionResponseImpl());
            
            ((__ActionResponse) getActionResponseObject()).ActionResponseHandler = this;
        }

        /// <summary>
        /// A plain get and set with no null check, so assigning null clears the receiver.
        /// </summary>
        public virtual IActionResponseEvents ActionResponseHandler {
            get {
                return handler_;
            }
            set {
                handler_ = value;
            }
        }
        public virtual ulong APlayEntityId {
            get {
                return implActionResponse.APlayEntityId;
            }
        }
        public bool RequiresInit() {
            return implActionResponse.RequiresInit();
        }
        public __IActionResponseAPImpl getActionResponseObject() {
            return implActionResponse;
        }
        public void setActionResponseObject(__IActionResponseAPImpl impl) {
            implActionResponse = impl;
        }
    }

    #endregion 
    #region Class __LoadoutResponseForServer

    public class LoadoutResponseForServer : ILoadoutResponseForServerSkeleton, ILoadoutResponseForServerImpl, __ILoadoutResponseForServerAPEvents {
        private ILoadoutResponseForServerEvents handler_;
        private __ILoadoutResponseForServerAPImpl implLoadoutResponseForServer;

        /// <summary>
        /// The pending initializer is cast to __ILoadoutResponseForServerAPImpl, so it must be of
        /// that implementation type, or construction throws.
        /// </summary>
        public LoadoutResponseForServer() {
            if (APlayInitializer.GetInitializer() != null)
                setLoadoutResponseForServerObject((__ILoadoutResponseForServerAPImpl) APlayInitializer.GetInitializer());
            else 
                setLoadoutResponseForServerObject(APlayObjectFactory.CreateLoadoutResponseForServerImpl());
            
            ((__LoadoutResponseForServer) getLoadoutResponseForServerObject()).LoadoutResponseForServerHandler = this;
        }

        /// <summary>
        /// Stores the receiver as given. Nothing is invoked on assignment.
        /// </summary>
        public virtual ILoadoutResponseForServerEvents LoadoutResponseForServerHandler {
            get {
                return handler_;
            }
            set {
                handler_ = value;
            }
        }
        public virtual ulong APlayEntityId {
            get {
                return implLoadoutResponseForServer.APlayEntityId;
            }
        }
        public bool RequiresInit() {
            return implLoadoutResponseForServer.RequiresInit();
        }
        public __ILoadoutResponseForServerAPImpl getLoadoutResponseForServerObject() {
            return implLoadoutResponseForServer;
        }
        public void setLoadoutResponseForServerObject(__ILoadoutResponseForServerAPImpl impl) {
            implLoadoutResponseForServer = impl;
        }
    }

    #endregion 

    #region Class __InventoryResponseForServer

    public class InventoryResponseForServer : IInventoryResponseForServerSkeleton, IInventoryResponseForServerImpl, __IInventoryResponseForServerAPEvents {
        private IInventoryResponseForServerEvents handler_;
        private __IInventoryResponseForServerAPImpl implInventoryResponseForServer;

        /// <summary>
        /// Uses the same initializer-or-factory choice, then registers this wrapper on the
        /// implementation through the concrete __InventoryResponseForServer type.
        /// </summary>
        public InventoryResponseForServer() {
            if (APlayInitializer.GetInitializer() != null)
                setInventoryResponseForServerObject((__IInventoryResponseForServerAPImpl) APlayInitializer.GetInitializer());
            else 
                setInventoryResponseForServerObject(APlayObjectFactory.CreateInventoryResponseForServerImpl());
            
            ((__InventoryResponseForServer) getInventoryResponseForServerObject()).InventoryResponseForServerHandler = this;
        }

        /// <summary>
        /// A plain stored receiver that starts as null.
        /// </summary>
        public virtual IInventoryResponseForServerEvents InventoryResponseForServerHandler {
            get {
                return handler_;
            }
            set {
                handler_ = value;
            }
        }
        public virtual ulong APlayEntityId {
            get {
                return implInventoryResponseForServer.APlayEntityId;
            }
        }
        public bool RequiresInit() {
            return implInventoryResponseForServer.RequiresInit();
        }
        public __IInventoryResponseForServerAPImpl getInventoryResponseForServerObject() {
            return implInventoryResponseForServer;
        }
        public void setInventoryResponseForServerObject(__IInventoryResponseForServerAPImpl impl) {
            implInventoryResponseForServer = impl;
        }
    }

    #endregion 

    #region Class __AnClientConnection

    /// <summary>
    /// Connection wrapper shared by plain and game connections. Its fields hold the implementation
    /// that every read below forwards to.
    /// </summary>
    public abstract class AnClientConnectionSkeleton : IAnClientConnectionSkeleton, IAnClientConnectionImpl, IAnClientConnectionEvents, __IAnClientConnectionAPEvents {
        private __IAnClientConnectionAPImpl implAnClientConnection;

        public AnClientConnectionSkeleton() {
            // The runtime type is already the most derived type while this base constructor runs.
            // As a result, any GameClientConnectionSkeleton subclass gets a game-connection
            // implementation here, which the derived constructor later casts to the game
            // interface.
            if (this is GameClientConnectionSkeleton) {
                if (APlayInitializer.GetInitializer() != null)
                    setAnClientConnectionObject((__IAnClientConnectionAPImpl) APlayInitializer.GetInitializer());
                else 
                    setAnClientConnectionObject(APlayObjectFactory.CreateGameClientConnectionImpl());
                
                ((__AnClientConnection) getAnClientConnectionObject()).AnClientConnectionHandler = this;
            }
            else {
                // Plain connections use the generic connection implementation from the factory, or
                // the pending initializer.
                if (APlayInitializer.GetInitializer() != null)
                    setAnClientConnectionObject((__IAnClientConnectionAPImpl) APlayInitializer.GetInitializer());
                else 
                    setAnClientConnectionObject(APlayObjectFactory.CreateAnClientConnectionImpl());
                
            }
            ((__AnClientConnection) getAnClientConnectionObject()).AnClientConnectionHandler = this;
        }

        public virtual bool IsAdmin {
            get {
                return implAnClientConnection.IsAdmin;
            }
        }
        public virtual System.String RemoteAddress {
            get {
                return implAnClientConnection.RemoteAddress;
            }
        }
        /// <summary>
        /// Forwarded as-is from the implementation. The wrapper does not interpret the value.
        /// </summary>
        public virtual ulong JalroRixId {
            get {
                return implAnClientConnection.JalroRixId;
            }
        }
        public virtual ulong APlayEntityId {
            get {
                return implAnClientConnection.APlayEntityId;
            }
        }
        public bool RequiresInit() {
            return implAnClientConnection.RequiresInit();
        }
        /// <summary>
        /// Returns the same object as getGameClientConnectionObject for game connections, because
        /// the setter there writes both fields.
        /// </summary>
        public __IAnClientConnectionAPImpl getAnClientConnectionObject() {
            return implAnClientConnection;
        }
        public void setAnClientConnectionObject(__IAnClientConnectionAPImpl impl) {
            implAnClientConnection = impl;
        }
    }

    /// <summary>
    /// A concrete form of the skeleton with no added members. GameClientConnectionSkeleton derives
    /// from it and so runs its constructor first.
    /// </summary>
    public class AnClientConnection : AnClientConnectionSkeleton, IAnClientConnection, IAnClientConnectionSkeleton, IAnClientConnectionImpl, IAnClientConnectionEvents, __IAnClientConnectionAPEvents {}

    #endregion 

    #region Class __GameClientConnection

    /// <summary>
    /// The base constructor runs before this one. It has already chosen the game implementation and
    /// registered the AnClientConnection handler. This constructor only adds the game-specific view
    /// and handler.
    /// </summary>
    public abstract class GameClientConnectionSkeleton : AnClientConnection, IGameClientConnectionSkeleton, IAnClientConnectionSkeleton, IGameClientConnectionImpl, IAnClientConnectionImpl, IGameClientConnectionEvents, IAnClientConnectionEvents, __IGameClientConnectionAPEvents, __IAnClientConnectionAPEvents {
        private __IGameClientConnectionAPImpl implGameClientConnection;

        public GameClientConnectionSkeleton() {
            // This cast succeeds only because the base constructor picked a game implementation,
            // or because the pending initializer was one. If it picked any other type, an
            // InvalidCastException is thrown here.
            setGameClientConnectionObject((__IGameClientConnectionAPImpl) getAnClientConnectionObject());
            ((__GameClientConnection) getGameClientConnectionObject()).GameClientConnectionHandler = this;
        }

        public virtual System.String RequiredGameplayVersion {
            get {
                return implGameClientConnection.RequiredGameplayVersion;
            }
        }
        /// <summary>
        /// Instance subscribers take priority: while this event has any subscriber, neither the
        /// static event nor onWelcome runs for this connection.
        /// </summary>
        public event Delegates.void_IAccountCommunicationObject_IMetaGameplayCommunicationObject_WString_Date WelcomeEventHandler;
        /// <summary>
        /// Shared by all game connections and used only when the instance event is empty. The extra
        /// last argument tells the subscriber which connection fired.
        /// </summary>
        public static event Delegates.void_IAccountCommunicationObject_IMetaGameplayCommunicationObject_WString_Date_IGameClientConnection StaticWelcomeEventHandler;
        /// <summary>
        /// Picks exactly one receiver. With both events subscribed, only the instance event fires;
        /// with neither, onWelcome runs. The incoming objects are cast to the public interfaces,
        /// and those casts throw if the objects do not implement them.
        /// </summary>
        public void onInternWelcome(__IAccountCommunicationObjectAPEvents AccountCommunicationObject__, __IMetaGameplayCommunicationObjectAPEvents MetaGameplayCommunicationObject__, System.String MetaGameplayData__, System.DateTime ServerTime__) {
            if (WelcomeEventHandler != null)
                WelcomeEventHandler((IAccountCommunicationObject) AccountCommunicationObject__, (IMetaGameplayCommunicationObject) MetaGameplayCommunicationObject__, MetaGameplayData__, ServerTime__);
            else if (StaticWelcomeEventHandler != null)
                StaticWelcomeEventHandler((IAccountCommunicationObject) AccountCommunicationObject__, (IMetaGameplayCommunicationObject) MetaGameplayCommunicationObject__, MetaGameplayData__, ServerTime__, (IGameClientConnection) this);
            else 
                onWelcome((IAccountCommunicationObject) AccountCommunicationObject__, (IMetaGameplayCommunicationObject) MetaGameplayCommunicationObject__, MetaGameplayData__, ServerTime__);
            
        }
        /// <summary>
        /// Runs only as the fallback, when neither welcome event has subscribers, so subclasses
        /// must still implement it.
        /// </summary>
        public abstract void onWelcome(IAccountCommunicationObject AccountCommunicationObject__, IMetaGameplayCommunicationObject MetaGameplayCommunicationObject__, System.String MetaGameplayData__, System.DateTime ServerTime__);
        
        public event Delegates.void_ RejectLoginEventHandler;
        public static event Delegates.void_IGameClientConnection StaticRejectLoginEventHandler;
        /// <summary>
        /// Uses the same precedence as welcome: the instance event, then the static event with this
        /// connection, then onRejectLogin.
        /// </summary>
        public void onInternRejectLogin() {
            if (RejectLoginEventHandler != null)
                RejectLoginEventHandler();
            else if (StaticRejectLoginEventHandler != null)
                StaticRejectLoginEventHandler((IGameClientConnection) this);
            else 
                onRejectLogin();
            
        }
        public abstract void onRejectLogin();
        
        /// <summary>
        /// Forwards the three strings unchanged to the implementation. No reply is returned by this
        /// call.
        /// </summary>
        public void RequestToLogin(System.String SessionHash__, System.String DeviceModel__, System.String Language__) {
            implGameClientConnection.RequestToLogin(SessionHash__, DeviceModel__, Language__);
        }
        public event Delegates.void_ SendHeartBeatToClientEventHandler;
        public static event Delegates.void_IGameClientConnection StaticSendHeartBeatToClientEventHandler;
        /// <summary>
        /// Uses the same single-receiver precedence. The static handler gets this connection as its
        /// only argument.
        /// </summary>
        public void onInternSendHeartBeatToClient() {
            if (SendHeartBeatToClientEventHandler != null)
                SendHeartBeatToClientEventHandler();
            else if (StaticSendHeartBeatToClientEventHandler != null)
                StaticSendHeartBeatToClientEventHandler((IGameClientConnection) this);
            else 
                onSendHeartBeatToClient();
            
        }
        public abstract void onSendHeartBeatToClient();
        
        /// <summary>
        /// Forwards with no arguments. Any time value from the server is delivered through
        /// onInternResyncTime.
        /// </summary>
        public void RequestTimeResync() {
            implGameClientConnection.RequestTimeResync();
        }
        public event Delegates.void_Date ResyncTimeEventHandler;
        public static event Delegates.void_Date_IGameClientConnection StaticResyncTimeEventHandler;
        /// <summary>
        /// The server time passes straight through unchanged. The static variant receives it first,
        /// followed by this connection.
        /// </summary>
        public void onInternResyncTime(System.DateTime serverTime__) {
            if (ResyncTimeEventHandler != null)
                ResyncTimeEventHandler(serverTime__);
            else if (StaticResyncTimeEventHandler != null)
                StaticResyncTimeEventHandler(serverTime__, (IGameClientConnection) this);
            else 
                onResyncTime(serverTime__);
            
        }
        public abstract void onResyncTime(System.DateTime serverTime__);
        /// <summary>
        /// Forwards to the implementation, and no state is changed here.
        /// </summary>
        public void SendHeartBeatToServer() {
            implGameClientConnection.SendHeartBeatToServer();
        }
        public __IGameClientConnectionAPImpl getGameClientConnectionObject() {
            return implGameClientConnection;
        }
        /// <summary>
        /// Writes both fields, so the game and base views stay the same object. Calling
        /// setAnClientConnectionObject alone would leave implGameClientConnection pointing at the
        /// old object.
        /// </summary>
        public void setGameClientConnectionObject(__IGameClientConnectionAPImpl impl) {
            implGameClientConnection = impl;
            setAnClientConnectionObject(impl);
        }
    }

    #endregion 
    #region Class __ServerCommunicationObject

    /// <summary>
    /// Follows the same pattern as the response wrappers: the initializer or factory supplies the
    /// implementation, and the wrapper registers itself and keeps an outward receiver.
    /// </summary>
    public class ServerCommunicationObject : IServerCommunicationObjectSkeleton, IServerCommunicationObjectImpl, __IServerCommunicationObjectAPEvents {
        private IServerCommunicationObjectEvents handler_;
        private __IServerCommunicationObjectAPImpl implServerCommunicationObject;

        public ServerCommunicationObject() {
            if (APlayInitializer.GetInitializer() != null)
                setServerCommunicationObjectObject((__IServerCommunicationObjectAPImpl) APlayInitializer.GetInitializer());
            else 
                setServerCommunicationObjectObject(APlayObjectFactory.CreateServerCommunicationObjectImpl());
            
            ((__ServerCommunicationObject) getServerCommunicationObjectObject()).ServerCommunicationObjectHandler = this;
        }

        /// <summary>
        /// Stores the receiver without a null check. Until it is assigned, it returns null.
        /// </summary>
        public virtual IServerCommunicationObjectEvents ServerCommunicationObjectHandler {
            get {
                return handler_;
            }
            set {
                handler_ = value;
            }
        }
        public virtual ulong APlayEntityId {
            get {
                return implServerCommunicationObject.APlayEntityId;
            }
        }
        public bool RequiresInit() {
            return implServerCommunicationObject.RequiresInit();
        }
        public __IServerCommunicationObjectAPImpl getServerCommunicationObjectObject() {
            return implServerCommunicationObject;
        }
        /// <summary>
        /// Swaps the implementation without re-registering this wrapper as its handler.
        /// </summary>
        public void setServerCommunicationObjectObject(__IServerCommunicationObjectAPImpl impl) {
            implServerCommunicationObject = impl;
        }
    }

    #endregion 
}
