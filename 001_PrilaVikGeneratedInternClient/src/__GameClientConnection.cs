/*
 * Mirrors one shared entity of type id 7 that stands for the client's connection. It holds four
 * replicated fields and carries login, time-resync and heartbeat calls. Local property changes are
 * serialized into a MessageWriter and pushed through entity.callField under a per-field id.
 * Incoming calls arrive in onCallField under the same ids and either update backing fields or go
 * to the handler set in GameClientConnectionHandler. Instances come from Create when made locally,
 * or from readFromStream and readReferenceFromStream when the network delivers them. When
 * APClient.NetworkingEnabled is false no shared entity is created, so changes stay local and a
 * test id is used instead.
 */
using System;
using JalroRix.Entities;
using JalroRix;
using TormeTo.Protocol;
using TormeTo.Entities;
using JalroRix.Designed;
using TormeTo.Designed;
using TormeTo;
using TormeTo.Logging;

namespace PrilaVik.Generated.Intern.Client
{
    /// <summary>
    /// Ids 0, 1, 2 and 10 are the state fields IsAdmin, RemoteAddress, JalroRixId and
    /// RequiredGameplayVersion. Ids 3, 4 and 5 are the outgoing calls, and ids 6 to 9 are events
    /// passed to the handler. The full-state layout is those four fields in the order 0, 1, 2, 10,
    /// and getFullDataState, writeToStream and readFromStream each repeat it. A new field must
    /// therefore go into all three and into onCallField, in the same position.
    /// </summary>
    public class __GameClientConnection : __AnClientConnection,__IGameClientConnectionAPImpl,__IAnClientConnectionAPImpl,APInitOb
        ,IActiveComplexTypeOwner
    {
        internal static __GameClientConnection __firstObject__ = null;
        /// <summary>
        /// Target of the onIntern* events dispatched in onCallField; also returned by
        /// __GetExternGameClientConnection.
        /// </summary>
        private __IGameClientConnectionAPEvents handler_ = null;
        /// <summary>
        /// Set to false by __initGameClientConnectionValues and back to true by loadingFinished.
        /// </summary>
        private bool loadingFinished_ = false;
        /// <summary>
        /// Only this field's backing store is declared here; the backing stores of the other three
        /// replicated fields are inherited.
        /// </summary>
        protected string RequiredGameplayVersion_ = null;

        
        public __GameClientConnection()
        {
            
            // With networking on, the id comes from the shared entity bound later in
            // __InitGameClientConnection, so the constructor does nothing.
            if (APClient.NetworkingEnabled)
            {
                
            }else{
                
                // Without networking there is no shared entity to supply an id, so one is drawn
                // from TormeTo.Test.
                entityIdForTest = TormeTo.Test.GetNextIdForTest();
            }
        }
        /// <summary>
        /// With networking on, the finalizer logs the bound entity's id, destroys it and drops the
        /// reference; an unbound instance is only cleared.
        /// </summary>
        ~__GameClientConnection()
        {
            handler_ = null;
            if(APClient.NetworkingEnabled)
            {
                if(entity != null)
                {
                    Logger.LogDesigned(APLogLevel.Info, "deleting GameClientConnection "+entity.getId(), "Client.Designed");
                    entity.Destroy();
                    entity = null;
                }
            }
        }
        
        
        public virtual __IGameClientConnectionAPEvents GameClientConnectionHandler
        {
            get {
                return handler_;
            } 
            set {
                // The same object is also assigned to AnClientConnectionHandler, so both handler
                // properties always point at one instance.
                AnClientConnectionHandler = value;
                handler_ = value;
                    if (APClient.NetworkingEnabled)
                    {

                    }
            }
        }        
        
        #region -field management- 
        
        
        public override bool IsAdmin
        {
            get {
                return this.IsAdmin_;
            }
            set {
                // Only a real change is sent, so assigning the current value does nothing. With
                // networking on, the entity is marked changed, the new value is written as a
                // boolean and sent as field 0. This needs a bound entity. With networking off only
                // the backing field changes and the writer goes unused.
                if (this.IsAdmin_ != value)
                {
                    bool old = this.IsAdmin_;
                    this.IsAdmin_ = value;
                    MessageWriter writer = new MessageWriter();
                    if (APClient.NetworkingEnabled)
                    {
                        entity.dataChanged();
                        writer.write_boolean(IsAdmin_);
                        entity.callField(0, writer);
                    }
                }
            }
        }
        
        public override string RemoteAddress
        {
            get {
                return this.RemoteAddress_;
            }
            set {
                // Same pattern as IsAdmin, sent as field 1 using write_String; a change to or from
                // null also counts as a change.
                if (this.RemoteAddress_ != value)
                {
                    string old = this.RemoteAddress_;
                    this.RemoteAddress_ = value;
                    MessageWriter writer = new MessageWriter();
                    if (APClient.NetworkingEnabled)
                    {
                        entity.dataChanged();
                        writer.write_String(RemoteAddress_);
                        entity.callField(1, writer);
                    }
                }
            }
        }
        
        public override ulong JalroRixId
        {
            get {
                return this.JalroRixId_;
            }
            set {
                // Same pattern, sent as field 2 as a uint64.
                if (this.JalroRixId_ != value)
                {
                    ulong old = this.JalroRixId_;
                    this.JalroRixId_ = value;
                    MessageWriter writer = new MessageWriter();
                    if (APClient.NetworkingEnabled)
                    {
                        entity.dataChanged();
                        writer.write_uint64(JalroRixId_);
                        entity.callField(2, writer);
                    }
                }
            }
        }
        
        /// <summary>
        /// The gameplay version to which the client is comptabile. This alwas transfer the gameplay logic version upwards
        /// inheritet entities: Client
        /// </summary>
        public virtual string RequiredGameplayVersion
        {
            get {
                return this.RequiredGameplayVersion_;
            }
            set {
                // Same pattern, sent as field 10 using write_WString, which is the encoding
                // onCallField case 10 and readFromStream read back.
                if (this.RequiredGameplayVersion_ != value)
                {
                    string old = this.RequiredGameplayVersion_;
                    this.RequiredGameplayVersion_ = value;
                    MessageWriter writer = new MessageWriter();
                    if (APClient.NetworkingEnabled)
                    {
                        entity.dataChanged();
                        writer.write_WString(RequiredGameplayVersion_);
                        entity.callField(10, writer);
                    }
                }
            }
        }        
        #endregion -field management- 
        
        /// <summary>
        /// Creates the shared entity for id with type 7 and registers this object as its designed
        /// handler, which is how getSharedEntityEvents later finds it again. Create passes id 0.
        /// The fields are then reset by writing their backing stores, so nothing is sent.
        /// </summary>
        public void __InitGameClientConnection (ulong id)
        {
            if (APClient.NetworkingEnabled)
            {
                JalroRix.APClient client = JalroRix.APClient.getInstance();
                entity = JalroRix.APClient.getInstance().createSharedEntity(id, 7);
                entity.setDesignedHandler(this);
            }
            
            
            IsAdmin_ = false; 
            RemoteAddress_ = null; 
            JalroRixId_ = 0;
            RequiredGameplayVersion_ = null;
        }
        
        public override bool RequiresInit()
        {
            // True whenever no initializer is set. readFromStream installs this object as
            // initializer while the factory builds its handler, so during that window it returns
            // false.
            return (APlayInitializer.GetInitializer() == null);
        }
        /// <summary>
        /// Order matters: the entity is bound first, because loadingFinished forwards to it. Reason
        /// 0 marks local creation, unlike the 2 used by readFromStream.
        /// </summary>
        public static __GameClientConnection Create()
        {
            __GameClientConnection entity_ = new __GameClientConnection();
            entity_.__InitGameClientConnection(0);
            entity_.__spreadSubEntitySetup();
            
            entity_.loadingFinished(0);
            
            
            return entity_;
        }
        
        /// <summary>
        /// Assigns the backing stores directly, so values loaded from a stream are not sent back
        /// out. It also marks loading as unfinished until loadingFinished runs.
        /// </summary>
        internal virtual void __initGameClientConnectionValues(bool IsAdmin__, string RemoteAddress__, ulong JalroRixId__, string RequiredGameplayVersion__)
        {
            this.loadingFinished_ = false;
            this.IsAdmin_ = IsAdmin__;
            this.RemoteAddress_ = RemoteAddress__;
            this.JalroRixId_ = JalroRixId__;
            this.RequiredGameplayVersion_ = RequiredGameplayVersion__;
        }
        
        public static new __GameClientConnection readReferenceFromStream( MessageReader reader_)
        {
            
            // Reads a uint16 type tag followed by a reference id, the layout
            // writeReferenceToStream produces. An id of 0 yields null.
            ushort complexType = reader_.read_uint16();
            ulong id = reader_.read_Reference();
            if(id != 0)
            {

                PrilaVik.Generated.Intern.Client.__GameClientConnection result = new PrilaVik.Generated.Intern.Client.__GameClientConnection();
                switch(complexType)
                {
                    case 7:
                        // For tag 7 the registered object for id is looked up first.
                        result = __GameClientConnection.__getReference(id);
                        if (result == null && id != 0)
                        {
                            // No object is registered yet for this id. A placeholder is bound to
                            // it and the id is reported through addFailedReference, so the caller
                            // still receives an object.
                            TormeTo.Logging.Logger.LogDesigned(TormeTo.Logging.APLogLevel.Info, "Entity[GameClientConnection] is not yet introduced cross link? " + id, "Client.Designed");
                            result = new PrilaVik.Generated.Intern.Client.__GameClientConnection();
                            result.__InitGameClientConnection(id);
                            reader_.addFailedReference(id);
                        }
                        break;
                    default:
                        break;
                }
                return result;
            }else{
                JalroRix.APClient client = JalroRix.APClient.getInstance();
                
                
                return null;
            }
        }
        
        public static __GameClientConnection __getReference(ulong id)
        {
            // The cast returns null when nothing is registered, and throws InvalidCastException if
            // id belongs to an entity of another class.
            __GameClientConnection result = (PrilaVik.Generated.Intern.Client.__GameClientConnection) JalroRix.APClient.getInstance().getSharedEntityEvents(id);
            return result;
        }
        
        /// <summary>
        /// Sets the flag and forwards reason to the shared entity: 0 from Create, 2 from
        /// readFromStream on first load.
        /// </summary>
        public override void loadingFinished(byte reason)
        {
            this.loadingFinished_ = true;
            if (APClient.NetworkingEnabled)
            {
                entity.LoadingFinished(reason);
            }
        }
        
        public override void writeReferenceToStream(MessageWriter  writer_)
        {
            // Tag 7 followed by the entity id, or 0 when unbound; readReferenceFromStream turns a
            // 0 back into null.
            writer_.write_uint16(7);/* GameClientConnection TypeId */
            if(entity != null)
            {
                writer_.write_Reference(entity.getId());
            }else{
                writer_.write_Reference(0);
            }
        }
        public override ulong getReferenceId()
        {
            // Requires a bound entity, which exists only with networking on.
            return entity.getId();
        }
        
        internal override void __activateHandler()
        {
            // Re-registers this object with its already bound entity; readFromStream calls it
            // before creating the handler.
            entity.setDesignedHandler(this);
        }
        
        
        #region -network code--
        
        
        public override MessageWriter getFullDataState()
        {
            // Writes the four fields in the order 0, 1, 2, 10, the same bytes writeToStream
            // produces and readFromStream reads.
            MessageWriter msgWriter = new MessageWriter();
            
            //inherited
            msgWriter.write_boolean(this.IsAdmin_);
            //inherited
            msgWriter.write_String(this.RemoteAddress_);
            //inherited
            msgWriter.write_uint64(this.JalroRixId_);
            msgWriter.write_WString(this.RequiredGameplayVersion_);
            
            return msgWriter;
        }
        
        public override string getPKValue()
        {
            return "";
        }
        
        public override MessageWriter getDataState()
        {
            // Delegates to writeToStream, so the result matches getFullDataState byte for byte.
            MessageWriter msgWriter = new MessageWriter();
            writeToStream(msgWriter);
            return msgWriter;
        }
        
        
        public override MessageWriter getReferenceState()
        {
            // This entity has no reference-typed fields, so the reference state is an empty
            // writer.
            MessageWriter msgWriter = new MessageWriter();
            return msgWriter;
        }
        #endregion
        
        public override void onRoundMove(int round)
        {
        }        
        public override void onActiveFieldSet(int fieldId, MessageWriter data, bool intern)
        {   
        }
        internal override void __setEntity(JalroRix.Entities.SharedEntity entity_)
        {
            // Rebinds this object to a given shared entity and registers it as that entity's
            // handler.
            entity = entity_;
            entity.setDesignedHandler(this);
        }
        
        public override SharedEntity __getEntity()
        {
            return entity;
        }
        // Functioncs ///////////////////////////////////////////////
        #region --functions--
        
        public virtual void RequestToLogin ( string SessionHash__ ,  string DeviceModel__ ,  string Language__ )
        {
            // The recording path writes type 7, a presence byte, function id 3, then the device
            // model and language, and passes this to RecordEvent. Recording and networking are
            // checked separately, so either, both or neither may run.
            if (APClient.RecordingEnabled)
            {
                MessageWriter rRequestToLoginWriter = new MessageWriter();
                rRequestToLoginWriter.write_uint16 (7);
                if (this != null)
                    rRequestToLoginWriter.write_uint8 (1);
                else
                    rRequestToLoginWriter.write_uint8(0);

                    rRequestToLoginWriter.write_uint16(3);
                rRequestToLoginWriter.write_WString ( DeviceModel__ );
                rRequestToLoginWriter.write_WString ( Language__ );
                
                       
                    JalroRix.APClient.getInstance ().RecordEvent (rRequestToLoginWriter);
            }
            
                           
            // The network path writes all three arguments in parameter order and sends them as
            // field 3. onCallField case 3 reads them back in that order.
            if (APClient.NetworkingEnabled)
            {
                MessageWriter writer_ = new MessageWriter();
                      
                writer_.write_WString ( SessionHash__ );
                           
                writer_.write_WString ( DeviceModel__ );
                           
                writer_.write_WString ( Language__ );
                
                entity.callField (3, writer_);
            }
            
                       
        }  
                        /////////////////////////////////////////////
        public virtual void RequestTimeResync ()
        {
            // The recorded form is type 7, presence byte and function id 4, with no arguments.
            if (APClient.RecordingEnabled)
            {
                MessageWriter rRequestTimeResyncWriter = new MessageWriter();
                rRequestTimeResyncWriter.write_uint16 (7);
                if (this != null)
                    rRequestTimeResyncWriter.write_uint8 (1);
                else
                    rRequestTimeResyncWriter.write_uint8(0);

                    rRequestTimeResyncWriter.write_uint16(4);
                
                       
                    JalroRix.APClient.getInstance ().RecordEvent (rRequestTimeResyncWriter);
            }
            
                           
            // No arguments, so an empty writer is sent as field 4.
            if (APClient.NetworkingEnabled)
            {
                MessageWriter writer_ = new MessageWriter();
                      
                
                entity.callField (4, writer_);
            }
            
                       
        }  
                        /////////////////////////////////////////////
        public virtual void SendHeartBeatToServer ()
        {
            // The recorded form uses function id 5; the network call sends an empty writer as
            // field 5.
            if (APClient.RecordingEnabled)
            {
                MessageWriter rSendHeartBeatToServerWriter = new MessageWriter();
                rSendHeartBeatToServerWriter.write_uint16 (7);
                if (this != null)
                    rSendHeartBeatToServerWriter.write_uint8 (1);
                else
                    rSendHeartBeatToServerWriter.write_uint8(0);

                    rSendHeartBeatToServerWriter.write_uint16(5);
                
                       
                    JalroRix.APClient.getInstance ().RecordEvent (rSendHeartBeatToServerWriter);
            }
            
                           
            if (APClient.NetworkingEnabled)
            {
                MessageWriter writer_ = new MessageWriter();
                      
                
                entity.callField (5, writer_);
            }
            
                       
        }  
                        
        #endregion        
        
        #region -network code--
        
        public override bool isOwned()
        {
            // Without networking there is no entity to ask, so ownership is reported as false.
            if (APClient.NetworkingEnabled)
            {
            return entity.isOwned();
            }else{
                return false;
            }
        }
        
        /// <summary>
        /// Subscribe, unSubscribe and isSubscribed forward straight to the entity, so each needs
        /// one bound.
        /// </summary>
        public override void Subscribe()
        {
            entity.subscribe();
        }
        
        public override void unSubscribe()
        {
            entity.unSubscribe();
        }
        
        public override void isSubscribed()
        {
            entity.isSubscribed();
        }
        
        public override void __spreadSubEntitySetup()
        {
            
        }
        
        /// <summary>
        /// Each case must read exactly what the matching writer wrote, in the same order. Field
        /// cases update backing stores, and call cases hand data to the handler.
        /// </summary>
        public override void onCallField(ushort field, MessageReader reader_)
        {
            switch (field)
            {
                case 0:
                    bool caOld_isAdmin = IsAdmin;
                    bool laIsAdmin_ = false;
                    
                    // The value is read first and committed only once isEventFullyReceived
                    // confirms the whole event arrived. Writing the backing store rather than the
                    // property skips the setter's callField, so a received value is not sent back.
                    laIsAdmin_ = reader_.read_boolean();
                    
                    if (reader_.isEventFullyReceived())
                    {
                        IsAdmin_ = laIsAdmin_;
                    }
                    break;
                
                case 1:
                    string caOld_RemoteAddress = RemoteAddress;
                    string laRemoteAddress_ = null;
                    
                    // RemoteAddress uses read_String, matching the write_String used by its
                    // setter.
                    laRemoteAddress_ = reader_.read_String();
                    
                    if (reader_.isEventFullyReceived())
                    {
                        RemoteAddress_ = laRemoteAddress_;
                    }
                    break;
                
                case 2:
                    ulong caOld_JalroRixId = JalroRixId;
                    ulong laJalroRixId_ = 0;
                    
                    laJalroRixId_ = reader_.read_uint64();
                    
                    if (reader_.isEventFullyReceived())
                    {
                        JalroRixId_ = laJalroRixId_;
                    }
                    break;
	
                case 10:
                    string caOld_RequiredGameplayVersion = RequiredGameplayVersion;
                    string laRequiredGameplayVersion_ = null;
                    
                    laRequiredGameplayVersion_ = reader_.read_WString();
                    
                    if (reader_.isEventFullyReceived())
                    {
                        RequiredGameplayVersion_ = laRequiredGameplayVersion_;
                    }
                    break;
                
                // Cases 3 to 5 are this class's own outgoing calls; the arguments are read, so the
                // reader is consumed, but nothing is dispatched.
                case 3:
                    Logger.LogDesigned(APLogLevel.Info, "Receive RequestToLogin", "Client.Designed");
                    string laSessionHash_ = reader_.read_WString();
                    string laDeviceModel_ = reader_.read_WString();
                    string laLanguage_ = reader_.read_WString();
                    Logger.LogDesigned(APLogLevel.Info, "Receive done_ RequestToLogin", "Client.Designed");
                    break;
                
                case 4:
                    Logger.LogDesigned(APLogLevel.Info, "Receive RequestTimeResync", "Client.Designed");
                    Logger.LogDesigned(APLogLevel.Info, "Receive done_ RequestTimeResync", "Client.Designed");
                    break;
                
                case 5:
                    Logger.LogDesigned(APLogLevel.Info, "Receive SendHeartBeatToServer", "Client.Designed");
                    Logger.LogDesigned(APLogLevel.Info, "Receive done_ SendHeartBeatToServer", "Client.Designed");
                    break;
                
                // Reads two references, the welcome text and the time, in that order. Null
                // references stay null; others are passed as their extern objects.
                case 6:
                    Logger.LogDesigned(APLogLevel.Info, "Receive Welcome", "Client.Designed");
                    __AccountCommunicationObject laAccount_ = new __AccountCommunicationObject();
                    __MetaGameplayCommunicationObject laMetaGameplay_ = new __MetaGameplayCommunicationObject();
                    string laWelcomeText_ = null;
                    DateTime laWelcomeTime_ = default(DateTime);
                    
                    laAccount_ = __AccountCommunicationObject.readReferenceFromStream(reader_);
                    laMetaGameplay_ = __MetaGameplayCommunicationObject.readReferenceFromStream(reader_);
                    laWelcomeText_ = reader_.read_WString();
                    laWelcomeTime_ = reader_.read_Date();
                    
                    if (reader_.isEventFullyReceived())
                    {
                        // Without a handler the event is dropped. A warning is logged only when
                        // DebugMessagesEnabled is on, and the same holds for cases 7 to 9.
                        if (GameClientConnectionHandler != null)
                        {
                            GameClientConnectionHandler.onInternWelcome(
                                laAccount_ == null ? null : laAccount_.__GetExternAccountCommunicationObject(),
                                laMetaGameplay_ == null ? null : laMetaGameplay_.__GetExternMetaGameplayCommunicationObject(),
                                laWelcomeText_, laWelcomeTime_);
                        }
                        else if (APClient.DebugMessagesEnabled)
                        {
                            Logger.LogDesigned(APLogLevel.Warn, "Handler not set GameClientConnection.onInternWelcome", "Client.Designed");
                        }
                    }
                    Logger.LogDesigned(APLogLevel.Info, "Receive done_ Welcome", "Client.Designed");
                    break;
                
                // RejectLogin carries no arguments, so only the completeness check gates the
                // callback.
                case 7:
                    Logger.LogDesigned(APLogLevel.Info, "Receive RejectLogin", "Client.Designed");
                    if (reader_.isEventFullyReceived())
                    {
                        if (GameClientConnectionHandler != null)
                        {
                            GameClientConnectionHandler.onInternRejectLogin();
                        }
                        else if (APClient.DebugMessagesEnabled)
                        {
                            Logger.LogDesigned(APLogLevel.Warn, "Handler not set GameClientConnection.onInternRejectLogin", "Client.Designed");
                        }
                    }
                    Logger.LogDesigned(APLogLevel.Info, "Receive done_ RejectLogin", "Client.Designed");
                    break;
                
                case 8:
                    Logger.LogDesigned(APLogLevel.Info, "Receive SendHeartBeatToClient", "Client.Designed");
                    if (reader_.isEventFullyReceived())
                    {
                        if (GameClientConnectionHandler != null)
                        {
                            GameClientConnectionHandler.onInternSendHeartBeatToClient();
                        }
                        else if (APClient.DebugMessagesEnabled)
                        {
                            Logger.LogDesigned(APLogLevel.Warn, "Handler not set GameClientConnection.onInternSendHeartBeatToClient", "Client.Designed");
                        }
                    }
                    Logger.LogDesigned(APLogLevel.Info, "Receive done_ SendHeartBeatToClient", "Client.Designed");
                    break;
                
                case 9:
                    Logger.LogDesigned(APLogLevel.Info, "Receive ResyncTime", "Client.Designed");
                    DateTime laServerTime_ = default(DateTime);
                    
                    // The server time is read as a date and passed to onInternResyncTime.
                    laServerTime_ = reader_.read_Date();
                    
                    if (reader_.isEventFullyReceived())
                    {
                        if (GameClientConnectionHandler != null)
                        {
                            GameClientConnectionHandler.onInternResyncTime(laServerTime_);
                        }
                        else if (APClient.DebugMessagesEnabled)
                        {
                            Logger.LogDesigned(APLogLevel.Warn, "Handler not set GameClientConnection.onInternResyncTime", "Client.Designed");
                        }
                    }
                    Logger.LogDesigned(APLogLevel.Info, "Receive done_ ResyncTime", "Client.Designed");
                    break;
                // Unknown field ids are ignored without reading from the reader.
                default:
                    break;
            }
        }
        #endregion
        
        #region --field change handler--
        
        #endregion
        #region --function handler--
        
        #endregion
        
        
        
        /// <summary>
        /// Returns the same object as GameClientConnectionHandler.
        /// </summary>
        public virtual __IGameClientConnectionAPEvents __GetExternGameClientConnection()
        {
            return handler_;
        }
        
        public static new __GameClientConnection readFromStream(ulong id, MessageReader reader_)
        {
            
            JalroRix.APClient client = JalroRix.APClient.getInstance();
            
            // Reuses the object registered for id when there is one, so a repeated load updates it
            // in place instead of duplicating it.
            PrilaVik.Generated.Intern.Client.__GameClientConnection result = __GameClientConnection.__getReference(id);
            if(result == null)
            {
                result = new PrilaVik.Generated.Intern.Client.__GameClientConnection();
                result.__InitGameClientConnection(id);
            }
            
            bool laIsAdmin = false;
            // Read order must match writeToStream: boolean, String, uint64, WString.
            laIsAdmin = reader_.read_boolean();
            string laRemoteAddress = null;
            laRemoteAddress = reader_.read_String();
            ulong laJalroRixId = 0;
            laJalroRixId = reader_.read_uint64();
            string laRequiredGameplayVersion = null;
            laRequiredGameplayVersion = reader_.read_WString();
            result.__initGameClientConnectionValues(laIsAdmin,laRemoteAddress,laJalroRixId,laRequiredGameplayVersion);
            
            // A null handler means this object is loading for the first time, so handler setup
            // runs once per object.
            if(result.GameClientConnectionHandler == null)
            {
                //first entrance after loading
                result.__activateHandler();
                // The initializer is set around factory creation so RequiresInit reports false
                // while the new handler is built, then cleared.
                APlayInitializer.SetInitializer(result);
                result.GameClientConnectionHandler = PrilaVik.Generated.Intern.Client.DesignedClient.__getInstance().Factory.CreateGameClientConnectionEvents();
                APlayInitializer.SetInitializer(null);
                // Reason 2 tells the entity the object came from a stream, unlike the 0 used by
                // Create.
                result.loadingFinished(2);
            } 
            
            
            return result;
        }
        
        
        #region --entity writer--
        
        /// <summary>
        /// Same layout as getFullDataState; readFromStream and onCallField rely on the order 0, 1,
        /// 2, 10.
        /// </summary>
        public override void writeToStream (MessageWriter writer_)
        {
        
            //inherited
            writer_.write_boolean(this.IsAdmin_);
            
            //inherited
            writer_.write_String(this.RemoteAddress_);
            
            //inherited
            writer_.write_uint64(this.JalroRixId_);
            
            writer_.write_WString(this.RequiredGameplayVersion_);
        }
        #endregion
        /// <summary>
        /// The id is the shared entity id, not JalroRixId. The result is null if no connection
        /// with that id is registered.
        /// </summary>
        public static __GameClientConnection GetByClientId ( ulong clientEntityId )
        {
            __GameClientConnection handler = __getReference ( clientEntityId );
            return handler;
        }
    }
}
