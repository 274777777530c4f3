/*
 * Client-side proxy for a networked shared entity that carries no data fields, together with the
 * interfaces that link such proxies to user-supplied event objects and to the factory that builds
 * them. With networking enabled, each proxy wraps a SharedEntity and registers itself as that
 * entity's designed handler. With networking off, the proxy gets a test id instead, and the
 * NetworkingEnabled checks skip the entity. Instances come from Create, readFromStream or
 * readReferenceFromStream. readFromStream reuses any instance already registered under the id. On
 * the first load it sets a global initializer while the factory builds the user handler, clears
 * it, and then reports loading finished.
 */
using System.Collections.Generic;
using JalroRix;
using TormeTo;
using JalroRix.Designed;
using TormeTo.Logging;
using TormeTo.Entities;
using JalroRix.Entities;
using TormeTo.Designed;
using TormeTo.Protocol;
namespace PrilaVik.Generated.Intern.Client {
    /// <summary>
    /// Proxy whose payload is empty: writeToStream, getDataState and the field callbacks do
    /// nothing. All its state is the entity binding, the user handler and the loading flag.
    /// </summary>
    public class __LoadoutResponseForServer : __ILoadoutResponseForServerAPImpl, APInitOb, ISharedEntityEvents, IActiveComplexTypeOwner {
        internal static  __LoadoutResponseForServer __firstObject__;
        /// <summary>
        /// User-side events object. It stays null until the setter or readFromStream assigns it,
        /// and readFromStream treats null as "not yet initialized for this id".
        /// </summary>
        private __ILoadoutResponseForServerAPEvents handler_;
        /// <summary>
        /// Null while networking is off, and also between construction and
        /// __InitLoadoutResponseForServer or __setEntity when networking is on.
        /// </summary>
        internal SharedEntity entity;
        /// <summary>
        /// Set only by the constructor when networking is off. APlayEntityId returns it in that
        /// mode.
        /// </summary>
        internal ulong entityIdForTest;
        /// <summary>
        /// Set true by loadingFinished and reset to false by __initLoadoutResponseForServerValues.
        /// </summary>
        private bool loadingFinished_;
        /// <summary>
        /// With networking off there is no shared entity to supply an id, so each instance draws
        /// its own from Test.GetNextIdForTest.
        /// </summary>
        public  __LoadoutResponseForServer() {
            if(APClient.NetworkingEnabled) {                
            } else {
                //  In Tests client sided Objects need their own ids.
                entityIdForTest = Test.GetNextIdForTest();
            }
        }
        // __init: id: 0
        // Create: Create empty object locally without "init values"
        // readReferenceFromStream: Create dummy object with just entity Id.
        //
        ~__LoadoutResponseForServer() {
            // Releases the backing entity when the proxy is collected, so the entity lives as long
            // as this object. With networking off there is nothing to destroy.
            handler_ = null;
            if(APClient.NetworkingEnabled) {
                if(entity != null) {
                    Logger.LogDesigned(1, "deleting LoadoutResponseForServer " + entity.getId(), "Client.Designed");
                    entity.Destroy();
                    entity = null;
                }
            }
        }
        /// <summary>
        /// With networking on, this dereferences entity, so it needs a bound entity or it throws
        /// NullReferenceException.
        /// </summary>
        public virtual ulong APlayEntityId { get { 
            if(APClient.NetworkingEnabled) {
                return entity.getId();
            } else {
                return entityIdForTest;
            } } }
        /// <summary>
        /// The setter only stores the value. readFromStream uses it to attach the factory-built
        /// handler.
        /// </summary>
        public virtual __ILoadoutResponseForServerAPEvents LoadoutResponseForServerHandler { get { return handler_; } set {
            handler_ = value;
            if(APClient.NetworkingEnabled) {
            } } }
        /// <summary>
        /// Binds a new shared entity for the id, passing 4 as the second argument, and registers
        /// this proxy to receive its events. Create passes id 0, while the stream readers pass the
        /// id read from the message.
        /// </summary>
        public void __InitLoadoutResponseForServer(ulong id) {
            if(APClient.NetworkingEnabled) {
                var client = APClient.getInstance();
                entity = APClient.getInstance().createSharedEntity(id, 4);                
                entity.setDesignedHandler(this);
            }
        }
        /// <summary>
        /// True only while no global initializer is set. readFromStream sets one around the factory
        /// call, so this returns false during that window.
        /// </summary>
        public virtual bool RequiresInit() {
            return APlayInitializer.GetInitializer() == null;
        }
        /// <summary>
        /// Order matters: the entity must exist before sub-entity setup, and loadingFinished
        /// dereferences the entity. With networking off, entity is null and loadingFinished skips it.
        /// </summary>
        public static __LoadoutResponseForServer Create() {
            var instance__ = new __LoadoutResponseForServer();
            instance__.__InitLoadoutResponseForServer(0);
            // This proxy has no sub-entities, so the call is a no-op here but keeps the step order
            // shared with the other proxies.
            instance__.__spreadSubEntitySetup();
            // Create passes reason 0, whereas readFromStream passes 2.
            instance__.loadingFinished(0);
            return instance__;
        }
        /// <summary>
        /// readFromStream calls this on every read of the id, including for instances that already
        /// exist, so the flag drops back to false before a fresh load.
        /// </summary>
        internal virtual void __initLoadoutResponseForServerValues() {
            loadingFinished_ = false;
        }
        /// <summary>
        /// Reads an id, where 0 decodes to null. A known id returns the registered proxy. An
        /// unknown id returns a placeholder bound to that id, with no handler and loadingFinished
        /// not called, and reports the id through addFailedReference.
        /// </summary>
        public static __LoadoutResponseForServer readReferenceFromStream(MessageReader reader_) {
            var id = reader_.read_Reference();
            if(id != 0) {
                var result = new __LoadoutResponseForServer();
                result = __getReference(id);
                if(result == null && id != 0) {
                    Logger.LogDesigned(1, "Entity[LoadoutResponseForServer] is not yet introduced cross link? " + id, "Client.Designed");
                    result = new __LoadoutResponseForServer();
                    result.__InitLoadoutResponseForServer(id);
                    reader_.addFailedReference(id);
                }
                return result;
            } else {
                var client = APClient.getInstance();
                return null;
            }
        }
        /// <summary>
        /// Looks up whatever events object is registered for the id and casts it to this type. A
        /// null result passes through the cast, and a registered object of another type throws
        /// InvalidCastException.
        /// </summary>
        public static __LoadoutResponseForServer __getReference(ulong id) {
            var rv = ((__LoadoutResponseForServer) APClient.getInstance().getSharedEntityEvents(id));
            return rv;
        }
        /// <summary>
        /// Forwards the reason to the entity only when networking is on, because with networking
        /// off the entity is null.
        /// </summary>
        public virtual void loadingFinished(byte reason) {
            loadingFinished_ = true;
            if(APClient.NetworkingEnabled) {
                entity.LoadingFinished(reason);
            }
        }
        /// <summary>
        /// Writes 0 when no entity is bound, which readReferenceFromStream reads back as null. For
        /// example, with networking off after Create, entity is null, so the reference round-trips
        /// to null.
        /// </summary>
        public virtual void writeReferenceToStream(MessageWriter writer_) {
            if(entity != null) {
                writer_.write_Reference(entity.getId());
            } else {
                writer_.write_Reference(0);
            }
        }
        /// <summary>
        /// Unlike writeReferenceToStream, this has no null guard and needs a bound entity.
        /// </summary>
        public virtual ulong getReferenceId() {
            return entity.getId();
        }
        internal virtual void __activateHandler() {
            entity.setDesignedHandler(this);
        }
        /// <summary>
        /// The full state is an empty writer because the type has no fields.
        /// </summary>
        public virtual MessageWriter getFullDataState() {
            var msgWriter = new MessageWriter();
            return msgWriter;
        }
        public virtual string getPKValue() {
            return "";
        }
        /// <summary>
        /// writeToStream writes nothing, so this also returns an empty writer.
        /// </summary>
        public virtual MessageWriter getDataState() {
            var msgWriter = new MessageWriter();
            this.writeToStream(msgWriter);
            return msgWriter;
        }
        public virtual MessageWriter getReferenceState() {
            var msgWriter = new MessageWriter();
            return msgWriter;
        }
        /// <summary>
        /// No fields react to rounds or active-field updates, so both callbacks ignore their input.
        /// </summary>
        public virtual void onRoundMove(int round) {
        }
        public virtual void onActiveFieldSet(int fieldId, MessageWriter data, bool intern) {
        }
        /// <summary>
        /// Replaces the binding and re-registers this proxy as the handler of the new entity. The
        /// previous entity is not destroyed here.
        /// </summary>
        internal virtual void __setEntity(SharedEntity entity_) {
            entity = entity_;
            entity.setDesignedHandler(this);
        }
        public virtual SharedEntity __getEntity() {
            return entity;
        }
        /// <summary>
        /// Returns false when networking is off, because no entity exists to own.
        /// </summary>
        public virtual bool isOwned() {
            if(APClient.NetworkingEnabled) {
                return entity.isOwned();
            } else {
                return false;
            }
        }
        /// <summary>
        /// This method and the two below call the entity without the NetworkingEnabled check, so
        /// they need a bound entity in every mode.
        /// </summary>
        public virtual void Subscribe() {
            entity.subscribe();
        }
        public virtual void unSubscribe() {
            entity.unSubscribe();
        }
        public virtual void isSubscribed() {
            entity.isSubscribed();
        }
        public virtual void __spreadSubEntitySetup() {
        }
        /// <summary>
        /// The switch has no cases, so every field id is ignored.
        /// </summary>
        public virtual void onCallField(ushort field, MessageReader reader_) {
            switch(field){
            }
        }
        public virtual __ILoadoutResponseForServerAPEvents __GetExternLoadoutResponseForServer() {
            return handler_;
        }
        /// <summary>
        /// Resolves or creates the proxy for the id and resets its values. Only when no handler is
        /// attached yet, meaning the first load for the id, does it attach one and finish loading.
        /// A second read of the same id only resets the values.
        /// </summary>
        public static __LoadoutResponseForServer readFromStream(ulong id, MessageReader reader_) {
            var client = APClient.getInstance();
            __LoadoutResponseForServer instance_ = __getReference(id);
            if(instance_ == null) {
                instance_ = new __LoadoutResponseForServer();
                instance_.__InitLoadoutResponseForServer(id);
            }
            instance_.__initLoadoutResponseForServerValues();
            if(instance_.LoadoutResponseForServerHandler == null) {
                // Re-registers this proxy on the entity before the user handler exists, so events
                // arriving afterwards reach it.
                instance_.__activateHandler();
                // While the factory runs, the initializer is this instance, so RequiresInit on any
                // proxy returns false. It is cleared before loadingFinished, so the handler and
                // entity only see completion after initialization.
                APlayInitializer.SetInitializer(instance_);
                instance_.LoadoutResponseForServerHandler = DesignedClient.__getInstance().Factory.CreateLoadoutResponseForServerEvents();
                APlayInitializer.SetInitializer(null);
                instance_.loadingFinished(2);
            }
            return instance_;
        }
        /// <summary>
        /// Nothing is serialized, which keeps getDataState empty.
        /// </summary>
        public virtual void writeToStream(MessageWriter writer_) {
            // No data
        }
    }
    /// <summary>
    /// List counterpart of the proxy pattern: the user-side events object hands back the generated
    /// list implementation.
    /// </summary>
    public interface IAccountCommunicationObjectListEvents {
		IAccountCommunicationObjectListImpl getAccountCommunicationObjectObject();
	}
	/// <summary>
	/// List operations over __AccountCommunicationObject elements. Most take the user-side events
	/// type, while __insertAt takes the concrete proxy.
	/// </summary>
	public interface IAccountCommunicationObjectListImpl {
		IEnumerator<__AccountCommunicationObject> GetEnumerator();
		IAccountCommunicationObjectListEvents __GetExternAccountCommunicationObject();
		void clear();
		bool contains(__IAccountCommunicationObjectAPEvents Element);
		int indexOf(__IAccountCommunicationObjectAPEvents Element);
		__IAccountCommunicationObjectAPEvents get(int pos);
		int length();
		IEnumerable<__AccountCommunicationObject> getIterator();
		void add(__IAccountCommunicationObjectAPEvents Element);
		void setAt(int pos, __IAccountCommunicationObjectAPEvents Element);
		void insertAt(int pos, __IAccountCommunicationObjectAPEvents Element);
		void __insertAt(int index, __AccountCommunicationObject Element);
		bool remove(__IAccountCommunicationObjectAPEvents Element);
		void removeAt(int pos);
	}
	/// <summary>
	/// Connection lifecycle callbacks raised to the user side. Connect and switch hand over the
	/// game client connection events object.
	/// </summary>
	public interface IDesignedClient {
	    void onInternConnect(__IGameClientConnectionAPEvents clientObject);
		void onInternConnectionSwitch(__IGameClientConnectionAPEvents clientObject);
		void onInternReconnect();
		void onInternDisconnect();
		void onInternConnectionFailed();
		void onInternConnectionRejected(string reason);
	}
	/// <summary>
	/// Control surface of the client: starting, switching, reconnecting and stopping connections,
	/// event queue handling, synced time and logging.
	/// </summary>
	public interface IDesignedClientImpl {
		string GetVersionString();
		void Start(string address);
		void StartBalanced(string address);
		void SwitchCloud(string address);
		void Reconnect();
		void SwitchBalancedCloud(string address);
		void EnableEventQueue(bool enable);
		void Stop();
		bool FireEvent();
		System.DateTime GetSyncedTime();
		void SetExternLogger(IExternLogger logger);
	}
	/// <summary>
	/// One creation method per entity kind, used to build user-side event objects. readFromStream
	/// calls CreateLoadoutResponseForServerEvents, and the list method receives the implementation
	/// it wraps.
	/// </summary>
	public interface IUserClassFactory {
		__IAccountCommunicationObjectAPEvents CreateAccountCommunicationObjectEvents();
		__IActionResponseAPEvents CreateActionResponseEvents();
		__ILoadoutResponseForServerAPEvents CreateLoadoutResponseForServerEvents();
		__IInventoryResponseForServerAPEvents CreateInventoryResponseForServerEvents();
		__IAnClientConnectionAPEvents CreateAnClientConnectionEvents();
		__IGameClientConnectionAPEvents CreateGameClientConnectionEvents();
		__IServerCommunicationObjectAPEvents CreateServerCommunicationObjectEvents();
		__IGameworldCommunicationObjectAPEvents CreateGameworldCommunicationObjectEvents();
		__IMetaGameplayCommunicationObjectAPEvents CreateMetaGameplayCommunicationObjectEvents();
		__ISendServerMessageResponseAPEvents CreateSendServerMessageResponseEvents();
		__IMissionInstanceCommunicationObjectAPEvents CreateMissionInstanceCommunicationObjectEvents();
		__IMissionCommandCommunicationObjectAPEvents CreateMissionCommandCommunicationObjectEvents();
		IAccountCommunicationObjectListEvents CreateAccountCommunicationObjectListEvents(IAccountCommunicationObjectListImpl impl);
	}
	/// <summary>
	/// Each entity kind pairs an events interface, implemented on the user side and returning its
	/// implementation, with an APImpl interface implemented by the generated proxy.
	/// </summary>
	public interface __IAccountCommunicationObjectAPEvents {
		__IAccountCommunicationObjectAPImpl getAccountCommunicationObjectObject();
	}
	public interface __IAccountCommunicationObjectAPImpl : APInitOb {
		string SerializedAccountMetaData { get; }
		ulong APlayEntityId { get; }
		bool RequiresInit();
        void LogStatisticsEvent (string JsonSerializedMessage__);
	}
	public interface __IActionResponseAPEvents {
		__IActionResponseAPImpl getActionResponseObject();
	}
	public interface __IActionResponseAPImpl : APInitOb {
		ulong APlayEntityId { get; }
		bool RequiresInit();
	}
	public interface __IAnClientConnectionAPEvents {
		__IAnClientConnectionAPImpl getAnClientConnectionObject();
	}
	public interface __IAnClientConnectionAPImpl : APInitOb {
		bool IsAdmin { get; }
		string RemoteAddress { get; }
		ulong JalroRixId { get; }
		ulong APlayEntityId { get; }
		bool RequiresInit();
	}
	/// <summary>
	/// Extends the base connection events with login, heartbeat and time-resync callbacks.
	/// </summary>
	public interface __IGameClientConnectionAPEvents : __IAnClientConnectionAPEvents {
	    void onInternWelcome(__IAccountCommunicationObjectAPEvents AccountCommunicationObject__, __IMetaGameplayCommunicationObjectAPEvents MetaGameplayCommunicationObject__, string MetaGameplayData__, System.DateTime ServerTime__);
	    void onInternRejectLogin();
	    void onInternSendHeartBeatToClient();
	    void onInternResyncTime(System.DateTime serverTime__);
		__IGameClientConnectionAPImpl getGameClientConnectionObject();
	}
	public interface __IGameClientConnectionAPImpl : __IAnClientConnectionAPImpl {
		string RequiredGameplayVersion { get; }
		void RequestToLogin(string SessionHash__, string DeviceModel__, string Language__);
        void RequestTimeResync ();
		void SendHeartBeatToServer();
	}
	/// <summary>
	/// Mission callbacks about agents, skills, turns and participants. The skill callbacks carry a
	/// __SeedPackage.
	/// </summary>
	public interface __IGameworldCommunicationObjectAPEvents {
		void onInternStop();
		void onInternFollowPath(int agentId__, int targetPositionX__, int targetPositionY__);
		void onInternActivateAgentTargetedActiveSkill(int skillId__, int agentId__, int targetAgentId__, __SeedPackage seeds__);
		void onInternActivatePositionTargetedActiveSkill(int skillId__, int agentId__, int targetPositionX__, int targetPositionY__, __SeedPackage seeds__);
		void onInternActivateAreaActiveSkill(int skillId__, int agentId__, int targetPositionX__, int targetPositionY__, __SeedPackage seeds__);
		void onInternSpawnAgent(ulong playerID__, int templateID__, int targetPositionX__, int targetPositionY__, ulong skinID__);
		void onInternLeaveMission(ulong participantId__);
		void onInternSurrenderMission(ulong participantId__);
		void onInternSkipTutorialMission(ulong participantId__);
		void onInternEndTurn(bool forcedByTurnTimer__, ulong playerId__);
        void onInternPlayerTryingToReconnect(ulong participantId__);
        void onInternPlayerReconnected(ulong participantId__);
        void onInternSendTurnTime(ulong playerId__, float timeLeft__);
		__IGameworldCommunicationObjectAPImpl getGameworldCommunicationObjectObject();
	}
	public interface __IGameworldCommunicationObjectAPImpl : APInitOb {
		ulong APlayEntityId { get; }
		bool RequiresInit();
        void SendTurnTime(ulong playerId__, float timeLeft__);
	}
	public interface __IInventoryResponseForServerAPEvents {
		__IInventoryResponseForServerAPImpl getInventoryResponseForServerObject();
	}
	public interface __IInventoryResponseForServerAPImpl : APInitOb {
		ulong APlayEntityId { get; }
		bool RequiresInit();
	}
	public interface __ILoadoutResponseForServerAPEvents {
		__ILoadoutResponseForServerAPImpl getLoadoutResponseForServerObject();
	}
	public interface __ILoadoutResponseForServerAPImpl : APInitOb {
		ulong APlayEntityId { get; }
		bool RequiresInit();
	}
	public interface __IMetaGameplayCommunicationObjectAPEvents {
		void onInternStartMissionAccepted(__MissionInfo missionInfo__);
		void onInternStartMissionCancelled(string Reason__);
		void onInternMadeMatch(string serializedMissionSpec__);
		void onInternRespontToMessage(string responseData__, ulong responseId__);
		__IMetaGameplayCommunicationObjectAPImpl getMetaGameplayCommunicationObjectObject();
	}
	public interface __IMetaGameplayCommunicationObjectAPImpl : APInitOb {
		string AccountHash { get; }
		ulong APlayEntityId { get; }
		bool RequiresInit();
		void SendMessage(string serializedMessage__, ulong responseId__);
		void StartPvEMission(string opponent1__, string map__, string loadout__);
		void StartPvPMission(string opponent1__, string opponent2__, string map__, string loadout__);
		void PreparePvEMatch(string request__);
		void PreparePvPMatch(string opponent1__, string opponent2__, string request__);
	}
	/// <summary>
	/// Each command passes the issuing game client connection, and the in-mission actions also
	/// report turnTimeUsed__.
	/// </summary>
	public interface __IMissionCommandCommunicationObjectAPEvents {
		__IMissionCommandCommunicationObjectAPImpl getMissionCommandCommunicationObjectObject();
	}
	public interface __IMissionCommandCommunicationObjectAPImpl : APInitOb {
		ulong APlayEntityId { get; }
		bool RequiresInit();
		void MissionReady(__IGameClientConnectionAPEvents gameClient__);
		void LeaveMission(__IGameClientConnectionAPEvents gameClient__);
		void SurrenderMission(__IGameClientConnectionAPEvents gameClient__);
		void SkipTutorialMission(__IGameClientConnectionAPEvents gameClient__);
		void FollowPath(__IGameClientConnectionAPEvents gameClient__, int agentId__, int targetPositionX__, int targetPositionY__, int turnTimeUsed__);
		void ActivateAgentTargetedActiveSkill(__IGameClientConnectionAPEvents gameClient__, int skillId__, int agentId__, int targetAgentId__, int turnTimeUsed__);
		void ActivatePositionTargetedActiveSkill(__IGameClientConnectionAPEvents gameClient__, int skillId__, int agentId__, int targetPositionX__, int targetPositionY__, int turnTimeUsed__);
		void ActivateAreaActiveSkill(__IGameClientConnectionAPEvents gameClient__, int skillId__, int agentId__, int targetPositionX__, int targetPositionY__, int turnTimeUsed__);
		void SpawnAgent(__IGameClientConnectionAPEvents gameClient__, int templateID__, int targetPositionX__, int targetPositionY__, int turnTimeUsed__, ulong skinID__);
		void EndTurn(__IGameClientConnectionAPEvents gameClient__, bool forcedByTurnTimer__, int turnTimeUsed__);
	}
	public interface __IMissionInstanceCommunicationObjectAPEvents {
		void onInternStartMissionForClients();
		__IMissionInstanceCommunicationObjectAPImpl getMissionInstanceCommunicationObjectObject();
	}
	public interface __IMissionInstanceCommunicationObjectAPImpl : APInitOb {
		ulong APlayEntityId { get; }
		bool RequiresInit();
	}
	public interface __ISendServerMessageResponseAPEvents {
		__ISendServerMessageResponseAPImpl getSendServerMessageResponseObject();
	}
	public interface __ISendServerMessageResponseAPImpl : APInitOb {
		ulong APlayEntityId { get; }
		bool RequiresInit();
	}
	public interface __IServerCommunicationObjectAPEvents {
		__IServerCommunicationObjectAPImpl getServerCommunicationObjectObject();
	}
	public interface __IServerCommunicationObjectAPImpl : APInitOb {
		ulong APlayEntityId { get; }
		bool RequiresInit();
	}
}
