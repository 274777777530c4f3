/*
 * Client-side mirrors of shared network entities and a list type that tracks changes to a
 * collection of them. `__AnClientConnection` and `__ServerCommunicationObject` each wrap a
 * `JalroRix` `SharedEntity`, keep local copies of its fields, and look up existing instances by id
 * through `APClient.getSharedEntityEvents`. Local creation runs init, then
 * `__spreadSubEntitySetup`, then `loadingFinished(0)`. Network loading runs `readFromStream`,
 * which reuses or creates the object, applies the values and attaches an events handler on first
 * load. `APlayInternalFactory` exposes static creators that call each class's `Create`.
 * `AccountCommunicationObjectList` applies every mutation locally and then reports it to its owner
 * as a typed message through `onActiveFieldSet`.
 */
namespace PrilaVik.Generated.Intern.Client { 
    /// <summary>
    /// Three fields are kept in backing variables. Public setters push local changes out through
    /// `entity.callField`, and `onCallField` and `readFromStream` apply incoming values without
    /// sending them back.
    /// </summary>
    public class __AnClientConnection : __IAnClientConnectionAPImpl, APInitOb, JalroRix.Designed.ISharedEntityEvents, TormeTo.Designed.IActiveComplexTypeOwner  {
        /// <summary>
        /// With networking on, the id comes from the shared entity. Offline there is no entity, so
        /// the id assigned by the constructor from `TormeTo.Test` is returned instead.
        /// </summary>
        virtual public ulong APlayEntityId { 
            get {
                if (JalroRix.APClient.NetworkingEnabled) {
                    return entity.getId();
                } else {
                    return entityIdForTest;
                }
            }	
        }
        /// <summary>
        /// Only the offline path does any work here. When networking is on, `entity` stays null
        /// until `__InitAnClientConnection` or `__setEntity` runs, so members that dereference
        /// `entity` need one of those calls first.
        /// </summary>
        public __AnClientConnection() {
            if (!JalroRix.APClient.NetworkingEnabled) {
                entityIdForTest = TormeTo.Test.GetNextIdForTest();
            }
        }
        /// <summary>
        /// Runs on garbage collection. When networking is on and an entity exists, it logs the id,
        /// destroys the shared entity and clears the reference.
        /// </summary>
        ~ __AnClientConnection() {
            handler_ = null;
            if (JalroRix.APClient.NetworkingEnabled) {
                if (entity != null) {
                    TormeTo.Logging.Logger.LogDesigned(1, "deleting AnClientConnection " + entity.getId(), "Client.Designed");
                    entity.Destroy();
                    entity = null;
                }
            }
        }
        internal static __AnClientConnection __firstObject__;
        /// <summary>
        /// The external events object for this connection. `readFromStream` treats a null handler
        /// as the sign that the object has not finished its first load.
        /// </summary>
        private PrilaVik.Generated.Intern.Client.__IAnClientConnectionAPEvents handler_ = null;
        virtual public __IAnClientConnectionAPEvents AnClientConnectionHandler { 
            get {
                return handler_;
            }
            set {
                this.handler_ = value;
            }
        }
        internal JalroRix.Entities.SharedEntity entity;
        internal ulong entityIdForTest;
        /// <summary>
        /// Cleared by `__initAnClientConnectionValues` while values are being applied, and set
        /// again by `loadingFinished`.
        /// </summary>
        private bool loadingFinished_ = false;
        protected  bool IsAdmin_ ;
        /// <summary>
        /// Setters send only real changes. If the value differs and networking is on, the entity is
        /// marked changed and the new boolean is sent as field 0, which `onCallField` reads back.
        /// Offline, only the local copy changes.
        /// </summary>
        virtual public bool IsAdmin { 
            get {
                return IsAdmin_;
            }
            set {
                if (IsAdmin_ != value) {
                    IsAdmin_ = value;
                    TormeTo.Protocol.MessageWriter writer_ = new TormeTo.Protocol.MessageWriter();

                    if (JalroRix.APClient.NetworkingEnabled) {
                        entity.dataChanged();
                        writer_.write_boolean(IsAdmin_);
                        entity.callField(0, writer_);
                    }
                }
            }
        }
        protected string RemoteAddress_ ;
        virtual public string RemoteAddress { 
            get {
                return RemoteAddress_;
            }
            set {
                // String inequality in C# compares contents, so assigning an equal string sends
                // nothing. A change is written as a string and sent as field 1.
                if (RemoteAddress_ != value) {
                    RemoteAddress_ = value;
                    TormeTo.Protocol.MessageWriter writer_ = new TormeTo.Protocol.MessageWriter();

                    if (JalroRix.APClient.NetworkingEnabled) {
                        entity.dataChanged();
                        writer_.write_String(RemoteAddress_);
                        entity.callField(1, writer_);
                    }
                }
            }
        }
        protected ulong JalroRixId_ ;
        virtual public ulong JalroRixId { 
            get {
                return JalroRixId_;
            }
            set {
                // A changed value is sent as a uint64 in field 2. Setting the current value again
                // is a no-op.
                if (JalroRixId_ != value) {
                    JalroRixId_ = value;
                    TormeTo.Protocol.MessageWriter writer_ = new TormeTo.Protocol.MessageWriter();

                    if (JalroRix.APClient.NetworkingEnabled) {
                        entity.dataChanged();
                        writer_.write_uint64(JalroRixId_);
                        entity.callField(2, writer_);
                    }
                }
            }
        }
        /// <summary>
        /// With networking on, this creates the shared entity for the given id under type code 6,
        /// the same code `writeReferenceToStream` writes. It registers this object as the entity's
        /// handler so `__getReference(id)` can find it later. The fields are then reset to false,
        /// null and 0. `Create` passes id 0.
        /// </summary>
        public void __InitAnClientConnection(ulong id) {
            if (JalroRix.APClient.NetworkingEnabled) {
                JalroRix.APClient externInstance = JalroRix.APClient.getInstance();
                entity = JalroRix.APClient.getInstance().createSharedEntity(id, 6);
                entity.setDesignedHandler((JalroRix.Designed.ISharedEntityEvents) this);
            }
            IsAdmin_ = false;
            RemoteAddress_ = null;
            JalroRixId_ = 0;
        }
        /// <summary>
        /// Returns true exactly when no initializer is registered. `readFromStream` registers the
        /// object being loaded while the factory builds its events object, so during that call this
        /// returns false.
        /// </summary>
        virtual public bool RequiresInit() {
            return (TormeTo.APlayInitializer.GetInitializer() == null);
        }
        /// <summary>
        /// The order of steps matters: init creates the entity that `loadingFinished` dereferences
        /// when networking is on. Reason 0 marks local creation, and `readFromStream` passes 2
        /// instead.
        /// </summary>
        public static  __AnClientConnection Create() {
            __AnClientConnection new_ = new __AnClientConnection();

            new_.__InitAnClientConnection(0);
            new_.__spreadSubEntitySetup();
            new_.loadingFinished(0);
            return new_;
        }
        /// <summary>
        /// Writes the backing fields directly instead of using the setters, so applying received
        /// values never sends a `callField` back out. It also clears `loadingFinished_` until
        /// `loadingFinished` is called.
        /// </summary>
        virtual internal void __initAnClientConnectionValues(bool IsAdmin__, string RemoteAddress__, ulong JalroRixId__) {
            loadingFinished_ = false;
            IsAdmin_ = IsAdmin__;
            RemoteAddress_ = RemoteAddress__;
            JalroRixId_ = JalroRixId__;
        }
        /// <summary>
        /// Reads a uint16 type code and then a reference id, and an id of 0 yields null. Code 6
        /// resolves an `__AnClientConnection`. Code 7 resolves a `__GameClientConnection`, which
        /// this assignment requires to derive from this class. If the id is not registered yet, a
        /// placeholder is initialised with that id and the id is recorded with
        /// `addFailedReference`.
        /// </summary>
        public static  __AnClientConnection readReferenceFromStream(TormeTo.Protocol.MessageReader reader_) {
            ushort EntityType_ = reader_.read_uint16();
            ulong id = reader_.read_Reference();

            if (id != 0) {
                __AnClientConnection new_ = new __AnClientConnection();

                switch (EntityType_) {
                    case 6: new_ = __getReference(id);
                        if ( (new_ ==  null) && (id != 0) ) {
                            TormeTo.Logging.Logger.LogDesigned(1, "Entity[AnClientConnection] is not yet introduced cross link? " + id, "Client.Designed");
                            new_ = new __AnClientConnection();
                            new_.__InitAnClientConnection(id);
                            reader_.addFailedReference(id);
                        }
                        break;
                    case 7: new_ = PrilaVik.Generated.Intern.Client.__GameClientConnection.__getReference(id);
                        if ( (new_ ==  null) && (id != 0) ) {
                            TormeTo.Logging.Logger.LogDesigned(1, "Entity[GameClientConnection] is not yet introduced cross link? " + id, "Client.Designed");
                            new_ = new PrilaVik.Generated.Intern.Client.__GameClientConnection();
                            ((PrilaVik.Generated.Intern.Client.__GameClientConnection)(new_)).__InitGameClientConnection(id);
                            reader_.addFailedReference(id);
                        }
                        break;
                }
                return new_;
            } else {
                JalroRix.APClient APlayInstance_ = JalroRix.APClient.getInstance();
                return null;
            }
        }
        /// <summary>
        /// Looks up whatever object is registered as events handler for the id and casts it. A null
        /// result means the id is unknown, and an object of an unrelated type makes the cast throw.
        /// </summary>
        public static  __AnClientConnection __getReference(ulong id) {
            __AnClientConnection result_ = (__AnClientConnection)JalroRix.APClient.getInstance().getSharedEntityEvents(id);


            return result_;
        }
        /// <summary>
        /// Sets the local flag and, with networking on, forwards the reason code to the shared
        /// entity.
        /// </summary>
        virtual public void loadingFinished(byte reason) {
            loadingFinished_ = true;
            if (JalroRix.APClient.NetworkingEnabled) {
                entity.LoadingFinished(reason);
            }
        }
        /// <summary>
        /// Writes type code 6 and then the entity id, or 0 when there is no entity (the offline
        /// case). `readReferenceFromStream` turns a 0 id back into null.
        /// </summary>
        virtual public void writeReferenceToStream(TormeTo.Protocol.MessageWriter writer_) {
            writer_.write_uint16(6);

            if (entity != null) {
                writer_.write_Reference(entity.getId());
            } else {
                writer_.write_Reference(0);
            }
        }
        /// <summary>
        /// Unlike `writeReferenceToStream`, this has no fallback and needs `entity` to be set.
        /// </summary>
        virtual public ulong getReferenceId() {
            return entity.getId();
        }
        virtual internal void __activateHandler() {
            entity.setDesignedHandler((JalroRix.Designed.ISharedEntityEvents) this);
        }
        /// <summary>
        /// Writes the three fields in the same order as `writeToStream` (boolean, string, uint64),
        /// which is also the order `readFromStream` expects.
        /// </summary>
        virtual public TormeTo.Protocol.MessageWriter getFullDataState() {
            TormeTo.Protocol.MessageWriter writer_ = new TormeTo.Protocol.MessageWriter();

            writer_.write_boolean( IsAdmin_ );
            writer_.write_String( RemoteAddress_ );
            writer_.write_uint64( JalroRixId_ );

            return writer_;
        }
        virtual public string getPKValue() {
            return "";
        }
        /// <summary>
        /// Delegates to `writeToStream`, so an override of that method also changes this payload.
        /// </summary>
        virtual public TormeTo.Protocol.MessageWriter getDataState() {
            TormeTo.Protocol.MessageWriter writer_ = new TormeTo.Protocol.MessageWriter();

            writeToStream(writer_);
            return writer_;
        }
        virtual public TormeTo.Protocol.MessageWriter getReferenceState() {
            TormeTo.Protocol.MessageWriter writer_ = new TormeTo.Protocol.MessageWriter();

            return writer_;
        }
        virtual public void onRoundMove(int round) {
        }
        virtual public void onActiveFieldSet(int fieldId, TormeTo.Protocol.MessageWriter data, bool intern) {
        }
        /// <summary>
        /// Adopts an existing shared entity instead of creating one, and registers this object as
        /// its handler so id lookups resolve here.
        /// </summary>
        virtual internal void __setEntity(JalroRix.Entities.SharedEntity entity_) {
            entity = entity_;

            entity.setDesignedHandler((JalroRix.Designed.ISharedEntityEvents) this);
        }
        virtual public JalroRix.Entities.SharedEntity __getEntity() {
            return entity;
        }
        /// <summary>
        /// Offline there is no entity, so the answer is always false.
        /// </summary>
        virtual public bool isOwned() {
            if (JalroRix.APClient.NetworkingEnabled) {
                return entity.isOwned();
            } else {
                return false;
            }
        }
        virtual public void Subscribe() {
            entity.subscribe();
        }
        virtual public void unSubscribe() {
            entity.unSubscribe();
        }
        virtual public void isSubscribed() {
            entity.isSubscribed();
        }
        virtual public void __spreadSubEntitySetup() {
        }
        virtual public void onCallField(ushort field, TormeTo.Protocol.MessageReader reader_) {
            // Field numbers must match those used by the setters: 0 is IsAdmin, 1 is
            // RemoteAddress, 2 is JalroRixId. Unknown field numbers are ignored and their
            // payload is not read.
            switch (field) {
                // The value is read into a local first and committed only when the event has fully
                // arrived. Assigning the backing field rather than the property keeps the incoming
                // value from being sent back through `callField`.
                case 0: bool t_IsAdmin = false;

                    t_IsAdmin = reader_.read_boolean();
                    if (reader_.isEventFullyReceived()) {
                        IsAdmin_ = t_IsAdmin;
                    }
                    break;
                // Same staging as field 0: a string that arrives only in part is discarded, and
                // `RemoteAddress_` keeps its previous value.
                case 1: string t_RemoteAddress = null;

                    t_RemoteAddress = reader_.read_String();
                    if (reader_.isEventFullyReceived()) {
                        RemoteAddress_ = t_RemoteAddress;
                    }
                    break;
                case 2: ulong t_JalroRixId = 0;

                    t_JalroRixId = reader_.read_uint64();
                    // The staged value is committed only once the whole event has arrived, so a
                    // partial read leaves JalroRixId_ at its last complete value.
                    if (reader_.isEventFullyReceived()) {
                        JalroRixId_ = t_JalroRixId;
                    }
                    break;
            }
        }
        virtual public PrilaVik.Generated.Intern.Client.__IAnClientConnectionAPEvents __GetExternAnClientConnection() {
            return handler_;
        }
        /// <summary>
        /// Reuses the object already registered for the id so existing references stay valid, and
        /// creates and initialises one otherwise. The three reads below must keep the order used by
        /// `writeToStream`: boolean, string, uint64.
        /// </summary>
        public static  PrilaVik.Generated.Intern.Client.__AnClientConnection readFromStream(ulong id, TormeTo.Protocol.MessageReader reader_) {

            JalroRix.APClient APlayInstance_ = JalroRix.APClient.getInstance();
            PrilaVik.Generated.Intern.Client.__AnClientConnection result_ = __getReference(id);

            if (result_ == null) {
                result_ = new PrilaVik.Generated.Intern.Client.__AnClientConnection();

                result_.__InitAnClientConnection(id);
            }

                    bool new_IsAdmin_ = false;
                    string new_RemoteAddress_ = null;
                    ulong new_JalroRixId_ = 0;
            new_IsAdmin_ = reader_.read_boolean();
            new_RemoteAddress_ = reader_.read_String();
            new_JalroRixId_ = reader_.read_uint64();

            // Applies the values through `__initAnClientConnectionValues`, which bypasses the
            // setters, so nothing is sent back while loading.
            result_.__initAnClientConnectionValues(new_IsAdmin_, new_RemoteAddress_, new_JalroRixId_);
            // Only the first load of an id attaches a handler. The initializer is registered
            // around the factory call so the new events object sees `RequiresInit() == false`,
            // then cleared, and `loadingFinished(2)` marks the network load. Later reads for the
            // same id only refresh the values.
            if (result_.AnClientConnectionHandler == null) {
                result_.__activateHandler();
                TormeTo.APlayInitializer.SetInitializer(result_);
                result_.AnClientConnectionHandler = DesignedClient.__getInstance().Factory.CreateAnClientConnectionEvents();
                TormeTo.APlayInitializer.SetInitializer(null);
                result_.loadingFinished(2);
            }

            return result_;
        }
        /// <summary>
        /// Field order here must match `readFromStream` and `getFullDataState`. For example,
        /// `IsAdmin=true`, `RemoteAddress=null`, `JalroRixId=5` are written as boolean, string,
        /// uint64.
        /// </summary>
        virtual public void writeToStream(TormeTo.Protocol.MessageWriter writer_) {
            writer_.write_boolean( IsAdmin_ );
            writer_.write_String( RemoteAddress_ );
            writer_.write_uint64( JalroRixId_ );
        }
    }
}

namespace PrilaVik.Generated.Intern.Client { 
    /// <summary>
    /// Has no state of its own. Each static method returns the matching class's `Create` result
    /// through its interface, so callers get fully set-up objects that have already had
    /// `loadingFinished(0)`.
    /// </summary>
    public class APlayInternalFactory {
        public APlayInternalFactory() {
        }
        public static __IAccountCommunicationObjectAPImpl CreateAccountCommunicationObject() {
            return __AccountCommunicationObject.Create();
        }
        public static __IActionResponseAPImpl CreateActionResponse() {
            return __ActionResponse.Create();
        }
        public static __ILoadoutResponseForServerAPImpl CreateLoadoutResponseForServer() {
            return __LoadoutResponseForServer.Create();
        }
        public static __IInventoryResponseForServerAPImpl CreateInventoryResponseForServer() {
            return __InventoryResponseForServer.Create();
        }
        public static __IAnClientConnectionAPImpl CreateAnClientConnection() {
            return __AnClientConnection.Create();
        }
        public static __IGameClientConnectionAPImpl CreateGameClientConnection() {
            return PrilaVik.Generated.Intern.Client.__GameClientConnection.Create();
        }
        public static __IServerCommunicationObjectAPImpl CreateServerCommunicationObject() {
            return __ServerCommunicationObject.Create();
        }
        public static __IGameworldCommunicationObjectAPImpl CreateGameworldCommunicationObject() {
            return __GameworldCommunicationObject.Create();
        }
        public static __IMetaGameplayCommunicationObjectAPImpl CreateMetaGameplayCommunicationObject() {
            return __MetaGameplayCommunicationObject.Create();
        }
        public static __ISendServerMessageResponseAPImpl CreateSendServerMessageResponse() {
            return __SendServerMessageResponse.Create();
        }
        public static __IMissionInstanceCommunicationObjectAPImpl CreateMissionInstanceCommunicationObject() {
            return __MissionInstanceCommunicationObject.Create();
        }
        public static __IMissionCommandCommunicationObjectAPImpl CreateMissionCommandCommunicationObject() {
            return __MissionCommandCommunicationObject.Create();
        }
    }
}

namespace PrilaVik.Generated.Intern.Client { 
    /// <summary>
    /// Follows the same entity pattern under type code 8 but exposes no setters. `onCallField`
    /// ignores every field, and `readFromStream` and `writeToStream` move no field data. Only
    /// `getFullDataState` serialises the four backing fields.
    /// </summary>
    public class __ServerCommunicationObject : __IServerCommunicationObjectAPImpl, APInitOb, JalroRix.Designed.ISharedEntityEvents, TormeTo.Designed.IActiveComplexTypeOwner  {
        virtual public ulong APlayEntityId { 
            get {
                if (JalroRix.APClient.NetworkingEnabled) {
                    return entity.getId();
                } else {
                    return entityIdForTest;
                }
            }	
        }
        /// <summary>
        /// Offline only, a test id is taken so that `APlayEntityId` has a value without an entity.
        /// </summary>
        public __ServerCommunicationObject() {
            if (!JalroRix.APClient.NetworkingEnabled) {
                entityIdForTest = TormeTo.Test.GetNextIdForTest();
            }
        }
        /// <summary>
        /// When networking is on and an entity exists, the finalizer logs and destroys it, as the
        /// connection class does.
        /// </summary>
        ~ __ServerCommunicationObject() {
            handler_ = null;
            if (JalroRix.APClient.NetworkingEnabled) {
                if (entity != null) {
                    TormeTo.Logging.Logger.LogDesigned(1, "deleting ServerCommunicationObject " + entity.getId(), "Client.Designed");
                    entity.Destroy();
                    entity = null;
                }
            }
        }
        private PrilaVik.Generated.Intern.Client.__IServerCommunicationObjectAPEvents handler_ = null;
        virtual public __IServerCommunicationObjectAPEvents ServerCommunicationObjectHandler { 
            get {
                return handler_;
            }
            set {
                this.handler_ = value;
            }
        }
        internal JalroRix.Entities.SharedEntity entity;
        internal ulong entityIdForTest;
        private bool loadingFinished_ = false;
        /// <summary>
        /// These four fields are set only by `__InitServerCommunicationObject` in this code and are
        /// read by `getFullDataState`.
        /// </summary>
        protected float Load_ ;
        protected uint APlayServerId_ ;
        protected bool IsMaster_ ;
        protected string WebApiAddress_ ;
        /// <summary>
        /// Creates the shared entity under type code 8 when networking is on, then resets all four
        /// fields to zero, false or null.
        /// </summary>
        public void __InitServerCommunicationObject(ulong id) {
            if (JalroRix.APClient.NetworkingEnabled) {
                JalroRix.APClient externInstance = JalroRix.APClient.getInstance();
                entity = JalroRix.APClient.getInstance().createSharedEntity(id, 8);
                entity.setDesignedHandler((JalroRix.Designed.ISharedEntityEvents) this);
            }
            Load_ = (float)0;
            APlayServerId_ = 0;
            IsMaster_ = false;
            WebApiAddress_ = null;
        }
        virtual public bool RequiresInit() {
            return (TormeTo.APlayInitializer.GetInitializer() == null);
        }
        /// <summary>
        /// Uses the same order as the connection class: init, sub-entity setup, then
        /// `loadingFinished(0)` for local creation.
        /// </summary>
        public static  __ServerCommunicationObject Create() {
            __ServerCommunicationObject new_ = new __ServerCommunicationObject();

            new_.__InitServerCommunicationObject(0);
            new_.__spreadSubEntitySetup();
            new_.loadingFinished(0);
            return new_;
        }
        /// <summary>
        /// Only clears the loading flag, since no field values arrive for this type.
        /// </summary>
        virtual internal void __initServerCommunicationObjectValues() {
            loadingFinished_ = false;
        }
        /// <summary>
        /// Reads only a reference id with no type code, matching `writeReferenceToStream` below. Id
        /// 0 yields null, and an unknown id yields a placeholder recorded with
        /// `addFailedReference`.
        /// </summary>
        public static  __ServerCommunicationObject readReferenceFromStream(TormeTo.Protocol.MessageReader reader_) {
            ulong id = reader_.read_Reference();

            if (id != 0) {
                __ServerCommunicationObject new_ = new __ServerCommunicationObject();
                new_ = __getReference(id);
                if ( (new_ ==  null) && (id != 0) ) {
                    TormeTo.Logging.Logger.LogDesigned(1, "Entity[ServerCommunicationObject] is not yet introduced cross link? " + id, "Client.Designed");
                    new_ = new __ServerCommunicationObject();
                    new_.__InitServerCommunicationObject(id);
                    reader_.addFailedReference(id);
                }
                        return new_;
            } else {
                JalroRix.APClient APlayInstance_ = JalroRix.APClient.getInstance();
                return null;
            }
        }
        public static  __ServerCommunicationObject __getReference(ulong id) {
            __ServerCommunicationObject result_ = (__ServerCommunicationObject)JalroRix.APClient.getInstance().getSharedEntityEvents(id);


            return result_;
        }
        virtual public void loadingFinished(byte reason) {
            loadingFinished_ = true;
            if (JalroRix.APClient.NetworkingEnabled) {
                entity.LoadingFinished(reason);
            }
        }
        /// <summary>
        /// Writes no type code before the id, so readers of this reference must not expect one.
        /// </summary>
        virtual public void writeReferenceToStream(TormeTo.Protocol.MessageWriter writer_) {
            if (entity != null) {
                writer_.write_Reference(entity.getId());
            } else {
                writer_.write_Reference(0);
            }
        }
        virtual public ulong getReferenceId() {
            return entity.getId();
        }
        virtual internal void __activateHandler() {
            entity.setDesignedHandler((JalroRix.Designed.ISharedEntityEvents) this);
        }
        /// <summary>
        /// `WebApiAddress_` is written with `write_WString`, not `write_String`, so readers of this
        /// payload must use the matching wide-string read.
        /// </summary>
        virtual public TormeTo.Protocol.MessageWriter getFullDataState() {
            TormeTo.Protocol.MessageWriter writer_ = new TormeTo.Protocol.MessageWriter();

            writer_.write_float32( Load_ );
            writer_.write_uint32( APlayServerId_ );
            writer_.write_boolean( IsMaster_ );
            writer_.write_WString( WebApiAddress_ );

            return writer_;
        }
        virtual public string getPKValue() {
            return "";
        }
        virtual public TormeTo.Protocol.MessageWriter getDataState() {
            TormeTo.Protocol.MessageWriter writer_ = new TormeTo.Protocol.MessageWriter();

            writeToStream(writer_);
            return writer_;
        }
        virtual public TormeTo.Protocol.MessageWriter getReferenceState() {
            TormeTo.Protocol.MessageWriter writer_ = new TormeTo.Protocol.MessageWriter();

            return writer_;
        }
        virtual public void onRoundMove(int round) {
        }
        virtual public void onActiveFieldSet(int fieldId, TormeTo.Protocol.MessageWriter data, bool intern) {
        }
        virtual internal void __setEntity(JalroRix.Entities.SharedEntity entity_) {
            entity = entity_;

            entity.setDesignedHandler((JalroRix.Designed.ISharedEntityEvents) this);
        }
        virtual public JalroRix.Entities.SharedEntity __getEntity() {
            return entity;
        }
        virtual public bool isOwned() {
            if (JalroRix.APClient.NetworkingEnabled) {
                return entity.isOwned();
            } else {
                return false;
            }
        }
        virtual public void Subscribe() {
            entity.subscribe();
        }
        virtual public void unSubscribe() {
            entity.unSubscribe();
        }
        virtual public void isSubscribed() {
            entity.isSubscribed();
        }
        virtual public void __spreadSubEntitySetup() {
        }
        /// <summary>
        /// The switch has no cases, so every incoming field call is ignored and its payload is not
        /// read.
        /// </summary>
        virtual public void onCallField(ushort field, TormeTo.Protocol.MessageReader reader_) {
            switch (field) {
            }
        }
        virtual public PrilaVik.Generated.Intern.Client.__IServerCommunicationObjectAPEvents __GetExternServerCommunicationObject() {
            return handler_;
        }
        /// <summary>
        /// Reads no data from `reader_`. It only resolves or creates the object for the id and, on
        /// first load, attaches the handler inside the initializer window and calls
        /// `loadingFinished(2)`.
        /// </summary>
        public static  PrilaVik.Generated.Intern.Client.__ServerCommunicationObject readFromStream(ulong id, TormeTo.Protocol.MessageReader reader_) {

            JalroRix.APClient APlayInstance_ = JalroRix.APClient.getInstance();
            PrilaVik.Generated.Intern.Client.__ServerCommunicationObject result_ = __getReference(id);

            if (result_ == null) {
                result_ = new PrilaVik.Generated.Intern.Client.__ServerCommunicationObject();

                result_.__InitServerCommunicationObject(id);
            }


            result_.__initServerCommunicationObjectValues();
            if (result_.ServerCommunicationObjectHandler == null) {
                result_.__activateHandler();
                TormeTo.APlayInitializer.SetInitializer(result_);
                result_.ServerCommunicationObjectHandler = DesignedClient.__getInstance().Factory.CreateServerCommunicationObjectEvents();
                TormeTo.APlayInitializer.SetInitializer(null);
                result_.loadingFinished(2);
            }

            return result_;
        }
        /// <summary>
        /// Writes nothing, so `getDataState` returns an empty writer for this type.
        /// </summary>
        virtual public void writeToStream(TormeTo.Protocol.MessageWriter writer_) {
        }
    }
}

namespace PrilaVik.Generated.Intern.Client { 
    /// <summary>
    /// Public methods accept events objects and map them to internal objects through
    /// `getAccountCommunicationObjectObject`, with null staying null. Each change is applied
    /// through a `__` method, and then a message is sent with type 1 for clear, 2 add, 3 remove, 5
    /// insertAt, 6 setAt and 7 removeAt.
    /// </summary>
    public class AccountCommunicationObjectList : IAccountCommunicationObjectListImpl, TormeTo.Designed.IActiveComplexType  {
        private IAccountCommunicationObjectListEvents handler_ = null;
        public IAccountCommunicationObjectListEvents __GetExternAccountCommunicationObject() {
            return handler_;
        }
        /// <summary>
        /// Set by the owner through `__setInternHandler`. Until then, mutations change only the
        /// local list.
        /// </summary>
        private  TormeTo.Designed.IActiveComplexTypeOwner internHandler_ = null;
        private  int internField_;
        public void __setInternHandler(int fieldId, TormeTo.Designed.IActiveComplexTypeOwner internHandler) {
            internHandler_ = internHandler;
            internField_ = fieldId;
        }

        internal TormeTo.Collections.ThreadSafeList<__AccountCommunicationObject> list_;
        /// <summary>
        /// The events object is created at construction, so
        /// `DesignedClient.__getInstance().Factory` must already be available when a list is built.
        /// </summary>
        public AccountCommunicationObjectList() {
            list_ = new TormeTo.Collections.ThreadSafeList<__AccountCommunicationObject>();
            handler_ = DesignedClient.__getInstance().Factory.CreateAccountCommunicationObjectListEvents(this);
        }

        public System.Collections.Generic.IEnumerator<__AccountCommunicationObject> GetEnumerator() {
            return list_.GetEnumerator();
        }
        /// <summary>
        /// Has an empty body, so incoming list messages are not applied here.
        /// </summary>
        public void onActiveFieldReceive(TormeTo.Protocol.MessageReader reader_) {
        }
        /// <summary>
        /// Unlike the other mutators, this sends its message without checking `NetworkingEnabled`.
        /// The message carries only type 1.
        /// </summary>
        public void clear() {
            __clear();

            TormeTo.Protocol.MessageWriter writer_ = new TormeTo.Protocol.MessageWriter();

            writer_.writeMessageType((byte)1);
            if (internHandler_ != null) {
                internHandler_.onActiveFieldSet(internField_, writer_, true);
            }
        }
        public void __clear() {
            list_.clear();
        }
        /// <summary>
        /// A null argument becomes a null internal element, so this reports whether the list holds
        /// a null entry.
        /// </summary>
        public bool contains(__IAccountCommunicationObjectAPEvents Element) {
            __AccountCommunicationObject aElement_ = null;

            if (Element != null) {
                aElement_ = (__AccountCommunicationObject)Element.getAccountCommunicationObjectObject();
            }

            return list_.contains(aElement_);
        }
        public int indexOf(__IAccountCommunicationObjectAPEvents Element) {
            __AccountCommunicationObject aElement_ = null;

            if (Element != null) {
                aElement_ = (__AccountCommunicationObject)Element.getAccountCommunicationObjectObject();
            }

            return (int)list_.indexOf(aElement_);
        }
        /// <summary>
        /// A null slot returns null. Otherwise the element's external events object is returned,
        /// not the internal object.
        /// </summary>
        public __IAccountCommunicationObjectAPEvents get(int pos) {
            return (list_.get(pos) == null) ? null : list_.get(pos).__GetExternAccountCommunicationObject();
        }
        public int length() {
            return list_.size();
        }
        public System.Collections.Generic.IEnumerable<__AccountCommunicationObject> getIterator() {
            return list_.getIterator();
        }
        /// <summary>
        /// Copies through `add`, so with networking on each copied element also sends its own
        /// type-2 message.
        /// </summary>
        public void __Copy(AccountCommunicationObjectList copy) {
            foreach (__AccountCommunicationObject itElement in copy.getIterator()) {
                this.add(((itElement == null) ? null : itElement.__GetExternAccountCommunicationObject()));
            }
        }
        /// <summary>
        /// Null elements are accepted and sent as reference 0. Any other element writes its own
        /// reference, including the type code written by `__AnClientConnection`-style classes.
        /// </summary>
        public void add(__IAccountCommunicationObjectAPEvents Element) {
            __AccountCommunicationObject aElement_ = null;

            if (Element != null) {
                aElement_ = (__AccountCommunicationObject)Element.getAccountCommunicationObjectObject();
            }

            __add(aElement_);
            if (JalroRix.APClient.NetworkingEnabled) {
                TormeTo.Protocol.MessageWriter writer_ = new TormeTo.Protocol.MessageWriter();
                writer_.writeMessageType((byte)2);
                if (aElement_ != null) {
                    aElement_.writeReferenceToStream(writer_);
                } else {
                    writer_.write_Reference(0);
                }
                if (internHandler_ != null) {
                    internHandler_.onActiveFieldSet(internField_, writer_, true);
                }
            }
        }
        public void __add(__AccountCommunicationObject newElement) {
            list_.add(newElement);
        }
        /// <summary>
        /// The message holds type 6, the int32 position and then the element reference, in that
        /// order.
        /// </summary>
        public void setAt(int pos, __IAccountCommunicationObjectAPEvents Element) {
            __AccountCommunicationObject aElement_ = null;

            if (Element != null) {
                aElement_ = (__AccountCommunicationObject)Element.getAccountCommunicationObjectObject();
            }

            __setAt(pos, aElement_);
            if (JalroRix.APClient.NetworkingEnabled) {
                TormeTo.Protocol.MessageWriter writer_ = new TormeTo.Protocol.MessageWriter();
                writer_.writeMessageType((byte)6);
                writer_.write_int32(pos);
                if (aElement_ != null) {
                    aElement_.writeReferenceToStream(writer_);
                } else {
                    writer_.write_Reference(0);
                }
                if (internHandler_ != null) {
                    internHandler_.onActiveFieldSet(internField_, writer_, true);
                }
            }
        }
        public void __setAt(int index, __AccountCommunicationObject element) {
            list_.setAt(index, element);
        }
        /// <summary>
        /// A null element is ignored entirely: nothing is inserted and no message is sent. The
        /// inner null check therefore always takes the reference branch.
        /// </summary>
        public void insertAt(int pos, __IAccountCommunicationObjectAPEvents Element) {
            __AccountCommunicationObject aElement_ = null;

            if (Element != null) {
                aElement_ = (__AccountCommunicationObject)Element.getAccountCommunicationObjectObject();
            }

            if (aElement_ != null) {
                __insertAt(pos, aElement_);
                if (JalroRix.APClient.NetworkingEnabled) {
                    TormeTo.Protocol.MessageWriter writer_ = new TormeTo.Protocol.MessageWriter();
                    writer_.writeMessageType((byte)5);
                    writer_.write_int32(pos);
                    if (aElement_ != null) {
                        aElement_.writeReferenceToStream(writer_);
                    } else {
                        writer_.write_Reference(0);
                    }
                    if (internHandler_ != null) {
                        internHandler_.onActiveFieldSet(internField_, writer_, true);
                    }
                }
            }
        }
        public void __insertAt(int index, __AccountCommunicationObject Element) {
            list_.insert(index, Element);
        }
        /// <summary>
        /// A message is sent only when the element was actually present. The return value tells the
        /// caller whether anything was removed.
        /// </summary>
        public bool remove(__IAccountCommunicationObjectAPEvents Element) {
            __AccountCommunicationObject aElement_ = null;

            if (Element != null) {
                aElement_ = (__AccountCommunicationObject)Element.getAccountCommunicationObjectObject();
            }

            if (__remove(aElement_)) {
                if (JalroRix.APClient.NetworkingEnabled) {
                    TormeTo.Protocol.MessageWriter writer_ = new TormeTo.Protocol.MessageWriter();
                    writer_.writeMessageType((byte)3);
                    if (aElement_ != null) {
                        aElement_.writeReferenceToStream(writer_);
                    } else {
                        writer_.write_Reference(0);
                    }
                    if (internHandler_ != null) {
                        internHandler_.onActiveFieldSet(internField_, writer_, true);
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// The `contains` check lets a missing element return false instead of calling remove.
        /// </summary>
        public bool __remove(__AccountCommunicationObject element) {
            if (list_.contains(element)) {
                list_.remove(element);
                return true;
            }
            return false;
        }
        /// <summary>
        /// The message carries only type 7 and the position. If the removed slot held null, the
        /// message is skipped even though the slot was removed.
        /// </summary>
        public void removeAt(int pos) {
            __AccountCommunicationObject element = __removeAt(pos);

            if (element != null) {
                if (JalroRix.APClient.NetworkingEnabled) {
                    TormeTo.Protocol.MessageWriter writer_ = new TormeTo.Protocol.MessageWriter();
                    writer_.writeMessageType((byte)7);
                    writer_.write_int32(pos);
                    if (internHandler_ != null) {
                        internHandler_.onActiveFieldSet(internField_, writer_, true);
                    }
                }
            }
        }
        public __AccountCommunicationObject __removeAt(int index) {
            __AccountCommunicationObject result_ = list_.removeAt(index);

            return result_;
        }
        /// <summary>
        /// Replaces the whole contents: it clears, reads the count, then reads that many
        /// references. Each reference may become a placeholder through `readReferenceFromStream`.
        /// Because `list_` is filled directly, no change messages are sent.
        /// </summary>
        public void readFromStream(TormeTo.Protocol.MessageReader reader_) {
            list_.clear();
            int count_ = reader_.readBigListLength();
            for (int i = 0; i < count_; i++) {
                __AccountCommunicationObject new_ = new __AccountCommunicationObject();
                new_ = __AccountCommunicationObject.readReferenceFromStream(reader_);
                list_.add(new_);
            }
        }
        /// <summary>
        /// Writes the count and then each element's reference, with null as 0, which is the layout
        /// `readFromStream` reads back.
        /// </summary>
        public void writeToStream(TormeTo.Protocol.MessageWriter writer_) {
            writer_.writeBigListLength(list_.size());
            foreach (__AccountCommunicationObject itElement_ in this.getIterator()) {
                if (itElement_ != null) {
                    itElement_.writeReferenceToStream(writer_);
                } else {
                    writer_.write_Reference(0);
                }
            }
        }
    }
}
