/*
 * Mirrors a shared entity of type id 11 that has no fields and handles no calls. It exists only as
 * an object that can be created, referenced, subscribed to and given an events handler. Create
 * makes a local instance with id 0. readFromStream and readReferenceFromStream return the object
 * APClient has registered for an id, or create and bind one when none exists. Network-facing
 * methods reach the shared entity in entity, which is set only when APClient.NetworkingEnabled is
 * true; otherwise an id from TormeTo.Test is used.
 */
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
    /// Every state writer here produces an empty writer and onCallField ignores every id, so only
    /// the entity's id and existence are shared.
    /// </summary>
    public class __SendServerMessageResponse :__ISendServerMessageResponseAPImpl,APInitOb
        ,ISharedEntityEvents,IActiveComplexTypeOwner
    {
        internal static __SendServerMessageResponse __firstObject__ = null;
        private __ISendServerMessageResponseAPEvents handler_ = null;
        
        /// <summary>
        /// Stays null until __InitSendServerMessageResponse runs with networking on, or __setEntity
        /// binds one.
        /// </summary>
        internal SharedEntity entity = null;
        /// <summary>
        /// Filled only when networking is off, from TormeTo.Test in the constructor.
        /// </summary>
        internal ulong entityIdForTest = 0;
        private bool loadingFinished_ = false;
        
        
        public __SendServerMessageResponse()
        {
            
            if (APClient.NetworkingEnabled)
            {
                
            }else{
                
                entityIdForTest = TormeTo.Test.GetNextIdForTest();
            }
        }
        ~__SendServerMessageResponse()
        {
            handler_ = null;
            if(APClient.NetworkingEnabled)
            {
                if(entity != null)
                {
                    Logger.LogDesigned(APLogLevel.Info, "deleting SendServerMessageResponse "+entity.getId(), "Client.Designed");
                    entity.Destroy();
                    entity = null;
                }
            }
        } 
        
        public virtual ulong APlayEntityId 
        {
            get{
                // With networking on this reads the bound entity's id, so calling it before init
                // fails on the null entity.
                if (APClient.NetworkingEnabled)
                {
                    return entity.getId();
                }else{
                    return entityIdForTest;
                }
            }
        }        
                    
        public virtual __ISendServerMessageResponseAPEvents SendServerMessageResponseHandler
        {
            get {
                return handler_;
            } 
            set {
                    // Unlike the connection class, there is no base-class handler to keep in sync,
                    // so only handler_ is set.
                    handler_ = value;
                    if (APClient.NetworkingEnabled)
                    {

                    }
            }
        }        
                    
        public void __InitSendServerMessageResponse (ulong id)
        {
            if (APClient.NetworkingEnabled)
            {
                JalroRix.APClient client = JalroRix.APClient.getInstance();
                // Creates the shared entity for id with type 11 and registers this object, so
                // __getReference can find it later.
                entity = JalroRix.APClient.getInstance().createSharedEntity(id, 11);
                entity.setDesignedHandler(this);
            }
            
        }
        
        public virtual bool RequiresInit()
        {
            // False only while readFromStream has set an initializer around handler creation.
            return (APlayInitializer.GetInitializer() == null);
        }
        /// <summary>
        /// The entity is bound before loadingFinished forwards to it; reason 0 marks local
        /// creation.
        /// </summary>
        public static __SendServerMessageResponse Create()
        {
            __SendServerMessageResponse entity_ = new __SendServerMessageResponse();
            entity_.__InitSendServerMessageResponse(0);
            entity_.__spreadSubEntitySetup();
            
            entity_.loadingFinished(0);
            
            
            return entity_;
        }
        
        internal virtual void __initSendServerMessageResponseValues()
        {
            // No fields exist, so loading only resets the flag.
            this.loadingFinished_ = false;
        }
        
        public static __SendServerMessageResponse readReferenceFromStream( MessageReader reader_)
        {
            // Unlike the connection class, no type tag comes before the id; writeReferenceToStream
            // writes none either.
            ulong id = reader_.read_Reference();
            if(id != 0)
            {

                PrilaVik.Generated.Intern.Client.__SendServerMessageResponse result = new PrilaVik.Generated.Intern.Client.__SendServerMessageResponse();
                result = __SendServerMessageResponse.__getReference(id);
                // Nothing is registered for this id yet. A placeholder is bound to it and reported
                // through addFailedReference, so callers still receive an object.
                if (result == null && id != 0)
                {
                    TormeTo.Logging.Logger.LogDesigned(TormeTo.Logging.APLogLevel.Info, "Entity[SendServerMessageResponse] is not yet introduced cross link? " + id, "Client.Designed");
                    result = new PrilaVik.Generated.Intern.Client.__SendServerMessageResponse();
                    result.__InitSendServerMessageResponse(id);
                    reader_.addFailedReference(id);
                }
                return result;
            }else{
                JalroRix.APClient client = JalroRix.APClient.getInstance();
                
                
                return null;
            }
        }
        
        public static __SendServerMessageResponse __getReference(ulong id)
        {
            // Null when nothing is registered; a registered object of another class makes the cast
            // throw.
            __SendServerMessageResponse result = (PrilaVik.Generated.Intern.Client.__SendServerMessageResponse) JalroRix.APClient.getInstance().getSharedEntityEvents(id);
            return result;
        }
        
        public virtual void loadingFinished(byte reason)
        {
            // Reason 0 comes from Create and 2 from readFromStream on first load.
            this.loadingFinished_ = true;
            if (APClient.NetworkingEnabled)
            {
                entity.LoadingFinished(reason);
            }
        }
        
        public virtual void writeReferenceToStream(MessageWriter  writer_)
        {
            // An unbound instance is written as reference 0, which readReferenceFromStream reads
            // back as null.
            if(entity != null)
            {
                writer_.write_Reference(entity.getId());
            }else{
                writer_.write_Reference(0);
            }
        }
        public virtual ulong getReferenceId()
        {
            // Needs a bound entity, as do __activateHandler, isOwned with networking on, and the
            // subscription methods.
            return entity.getId();
        }
        
        internal virtual void __activateHandler()
        {
            entity.setDesignedHandler(this);
        }
        
        
        public virtual MessageWriter getFullDataState()
        {
            MessageWriter msgWriter = new MessageWriter();
            
            return msgWriter;
        }
        
        public virtual string getPKValue()
        {
            return "";
        }
        
        public virtual MessageWriter getDataState()
        {
            MessageWriter msgWriter = new MessageWriter();
            // writeToStream writes nothing, so this is empty like getFullDataState.
            writeToStream(msgWriter);
            return msgWriter;
        }
        
        
        public virtual MessageWriter getReferenceState()
        {
            MessageWriter msgWriter = new MessageWriter();
            return msgWriter;
        }
        
        public virtual void onRoundMove(int round)
        {
        }        
        public virtual void onActiveFieldSet(int fieldId, MessageWriter data, bool intern)
        {   
        }
        internal virtual void __setEntity(JalroRix.Entities.SharedEntity entity_)
        {
            entity = entity_;
            entity.setDesignedHandler(this);
        }
        
        public virtual SharedEntity __getEntity()
        {
            return entity;
        }
        
        // Check if the entitity stays in the local context
        public virtual bool isOwned()
        {
            if (APClient.NetworkingEnabled)
            {
            // Without networking no entity exists and ownership is reported as false.
            return entity.isOwned();
            }else{
                return false;
            }
        }
        
        public virtual void Subscribe()
        {
            entity.subscribe();
        }
        
        public virtual void unSubscribe()
        {
            entity.unSubscribe();
        }
        
        public virtual void isSubscribed()
        {
            entity.isSubscribed();
        }
        
        public virtual void __spreadSubEntitySetup()
        {
            
            
        }
        
        public virtual void onCallField(ushort field, MessageReader reader_)
        {
            // No call or field ids exist for this type, so every incoming field is ignored and the
            // reader is left unread.
            switch (field)
            {
                default:
                    break;
            }
        }
        
        public virtual __ISendServerMessageResponseAPEvents __GetExternSendServerMessageResponse()
        {
            return handler_;
        }
        
        public static __SendServerMessageResponse readFromStream(ulong id, MessageReader reader_)
        {
            
            JalroRix.APClient client = JalroRix.APClient.getInstance();
            
            // Reuses a registered object for id or creates one; with no fields, the reader is
            // never advanced.
            PrilaVik.Generated.Intern.Client.__SendServerMessageResponse result = __SendServerMessageResponse.__getReference(id);
            if(result == null)
            {
                result = new PrilaVik.Generated.Intern.Client.__SendServerMessageResponse();
                result.__InitSendServerMessageResponse(id);
            }
            result.__initSendServerMessageResponseValues();
            
            // A null handler marks first loading: the handler is registered and created by the
            // factory while the initializer is set, and loading finishes with reason 2.
            if(result.SendServerMessageResponseHandler == null)
            {
                //first entrance after loading
                result.__activateHandler();
                APlayInitializer.SetInitializer(result);
                result.SendServerMessageResponseHandler = PrilaVik.Generated.Intern.Client.DesignedClient.__getInstance().Factory.CreateSendServerMessageResponseEvents();
                APlayInitializer.SetInitializer(null);
                result.loadingFinished(2);
            } 
            
            
            return result;
        }

        public virtual void writeToStream (MessageWriter writer_)
        {
        }
        
        
    }
}
