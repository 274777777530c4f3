/*
 * Client-side shared entity that tracks whether it is subscribed on the server, a weakly held
 * event handler, and the ids of the entities it references. Field calls first go through the base
 * class and are sent to the owning server only once a handler has been set. The return-value
 * variants add a return id, a zero and the client id to the payload, then hand that id to the
 * client to collect the reply. Incoming field events either fire straight into the handler or are
 * queued in the round info when the entity is round based. Subscribe and unsubscribe changes from
 * the server spread through the reference list, which is rebuilt from the handler whenever the
 * data changes.
 */
using System;
using System.Collections.Generic;
using JalroRix.Designed;
using TormeTo.DataTypes;
using TormeTo.Protocol;
using TormeTo.Protocol.APlayLevel;
using TormeTo.Entities;
using TormeTo.Logging;
using static TormeTo.Delegates;


namespace JalroRix.Entities
{
    public class Entity : BasicEntity
    {
        /// <summary>
        /// Starts true, so subscribe() sends nothing until an unsubscribe has happened.
        /// </summary>
        protected bool subscribed_;

        protected APClient main_;

        private bool first;

        /// <summary>
        /// Keeps the handler alive despite the weak reference, but only within
        /// APClient.MemoryHoldForceTimeInMs of construction.
        /// </summary>
        protected ISharedEntityEvents strongHandler;

        protected WeakObject<ISharedEntityEvents> handler_;

        protected List<ulong> references;

        /// <summary>
        /// The client domain this entity last adopted; getId compares it with the current one.
        /// </summary>
        protected String domainNum;

        internal Entity(SharedEntityManager manager, ulong id, uint type, TormeTo.Designed.DesignedEntityType def)
            : base(manager, id, (ushort)type, def)
        {
            handler_ = null;
            subscribed_ = true;
            initTime = DateTime.Now;
            main_ = APClient.getInstance();
            first = true;
            references = new List<ulong>();
            domainNum = main_.currentDomain;
        }

        public override void Destroy()
        {
            base.Destroy();
            // The server is told only when the client is still connected, automatic unsubscription
            // is enabled and the entity is still subscribed; entityRemoved runs before
            // unSubscribe.
            if( !APClient.IsDisconnected )
                if( APClient.AllowAutomaticEntityUnsubscription )
                    if( subscribed_ ) {
                        main_.entityRemoved( this );
                        unSubscribe();
                    }
        }

        public override ulong getId()
        {
            if (handler_ != null)
            {
                // This runs only after a handler is set. When the client's current domain differs
                // from the recorded one, the entity adopts it, rebuilds its id-related data,
                // notifies the entity manager and marks itself owned.
                if (main_.currentDomain != domainNum)
                {
                    if (domainNum == "")
                        id_ = main_.EntityManger.getNextLocalId();

                    domainNum = main_.currentDomain;
                    fixupIdRelatedInformations();
                    main_.EntityManger.EntityDomainChanged(this);
                    (this as SharedEntity).setOwned(true);
                }
            }

            return base.getId();
        }

        public override void dataChanged()
        {
            base.dataChanged();
            if (first)
                first = false;

            // After the base update, the reference list is rebuilt from the handler's reference
            // state, so recursive subscription follows the latest links. With no live handler the
            // old list is kept.
            ISharedEntityEvents handler = getHandler();
            if (handler != null)
            {
                updateReferenceList(handler.getReferenceState().getReferences());
            }
        }

        internal IEnumerable<ulong> References
        {
            get { return references; }
        }

        /// <summary>
        /// Copies the ids into a new list instead of keeping the caller's sequence. Null gives an
        /// empty list, so References never returns null.
        /// </summary>
        internal void updateReferenceList(IEnumerable<ulong> references)
        {
            if (references == null)
                this.references = new List<ulong>();
            else
            {
                List<ulong> l = new List<ulong>();
                l.AddRange(references);
                this.references = l;
            }
        }

        internal MessageWriter getDataState()
        {
            return getHandler().getDataState();
        }

        /// <summary>
        /// Returns null if no handler was set or it has been collected. An
        /// InvalidOperationException while reading the target also yields null.
        /// </summary>
        public virtual ISharedEntityEvents getHandler()
        {
            try
            {
                WeakObject<ISharedEntityEvents> weakHandler = handler_;
                if (weakHandler == null)
                    return null;
                if (!weakHandler.IsAlive)
                    return null;
                ISharedEntityEvents target = weakHandler.Target;
                return target;
            }
            catch (InvalidOperationException)
            {
                return null;

            }
        }

        /// <summary>
        /// Also marks the entity subscribed. The strong reference is taken only if the entity is
        /// still inside its memory-hold window.
        /// </summary>
        public void setDesignedHandler(ISharedEntityEvents handler)
        {
            handler_ = new WeakObject<ISharedEntityEvents>(handler);
            subscribed_ = true;

            if (StillHoldinMemoryNecessary())
            {
                logger.Debug("Holding " + this.ToString());
                strongHandler = handler;
            }
        }

        /// <summary>
        /// A request goes to the owning server only when the entity was unsubscribed; the flag is
        /// set either way.
        /// </summary>
        public void subscribe()
        {
            if (!subscribed_)
            {
                main_.CoreClient.sendToServer(ownerServerId, APClientSender.simplePrepareSharedEntitySubscribe(getId()));
            }

            subscribed_ = true;
        }

        public void unSubscribe()
        {
            if (subscribed_)
            {
                logger.Debug("unsubscribing #" + this);
                // The flag is cleared before sending, so the request is sent once per subscribed
                // period.
                subscribed_ = false;
                main_.CoreClient.sendToServer(ownerServerId, APClientSender.simplePrepareSharedEntityUnsubscribe(getId()));
            }
        }

        public bool isSubscribed()
        {
            return subscribed_;
        }

        public virtual void LoadingFinished(byte reason)
        {
            
        }

        public override void callField(UInt16 fieldId, MessageWriter data)
        {
            long EventId = 0;
            data.EventId = EventId;
            base.callField(fieldId, data);
            logger.Debug("callField #" + fieldId);
            TryCallLocal( fieldId, data );
            // Nothing goes to the server before a handler has been set; the base class and the
            // local step still run.
            if (handler_ != null)
            {
                main_.CoreClient.sendToServer(ownerServerId, APClientSender.simplePrepareSharedFieldEvent(id_, fieldId, data.asRawData()));
            }
        }

        void TryCallLocal( UInt16 fieldId, MessageWriter data )
        {
        }

        public override MessageReader callFieldWithReturn(UInt16 fieldId, MessageWriter data)
        {
            long EventId = 0;
            data.EventId = EventId;
            base.callFieldWithReturn(fieldId, data);
            logger.Debug("callFieldWithReturn #" + fieldId);
            TryCallLocal( fieldId, data );
            // The caller's arguments are followed by a fresh return id, a zero word and this
            // client's id, in that order. The result comes from WaitForReturn for that id. Without
            // a handler nothing is sent and null is returned.
            if (handler_ != null)
            {
                UInt32 retid = main_.getNextReturnId();
                data.write_uint32(retid);
                data.write_uint32(0);
                data.write_uint64(main_.CoreClient.ClientId);
                main_.CoreClient.sendToServer(ownerServerId, APClientSender.simplePrepareSharedFieldEvent(getId(), fieldId, data.asRawData()));
                return main_.WaitForReturn(retid);
            }

            return null;
        }

        public override void callFieldWithReturnDelegate(ushort fieldId, MessageWriter data, MessageReaderDelegate messageReaderDelegate)
        {
            long EventId = 0;
            data.EventId = EventId;
            base.callFieldWithReturnDelegate(fieldId, data, messageReaderDelegate);
            logger.Debug("callFieldWithReturn #" + fieldId);
            TryCallLocal( fieldId, data );
            // Uses the same payload trailer as callFieldWithReturn, but the reply is passed to
            // messageReaderDelegate through WaitForReturnDelegate instead of being returned.
            if (handler_ != null)
            {
                UInt32 retid = main_.getNextReturnId();
                data.write_uint32(retid);
                data.write_uint32(0);
                data.write_uint64(main_.CoreClient.ClientId);
                main_.CoreClient.sendToServer(ownerServerId, APClientSender.simplePrepareSharedFieldEvent(getId(), fieldId, data.asRawData()));
                main_.WaitForReturnDelegate(retid, messageReaderDelegate);
            }
        }

        internal bool StillHoldinMemoryNecessary()
        {
            // Example: with a limit of 5000 ms, a call 6000 ms after construction drops
            // strongHandler and returns false. Since the age only grows, later calls also return
            // false.
            bool keepIt = (DateTime.Now - initTime).TotalMilliseconds <= APClient.MemoryHoldForceTimeInMs;
            if (!keepIt)
            {
                logger.Debug("No longer Holding " + this.ToString());
                strongHandler = null;
            }
            return keepIt;
        }

        internal void subscribedByServerRecursive()
        {
            // Only a change of state recurses, so the walk stops at entities that are already
            // subscribed and cyclic references end. Ids that getSharedEntityById does not find are
            // skipped.
            if (!subscribed_)
            {
                subscribed_ = true;
                IEnumerable<ulong> refs = References;
                if (refs != null)
                {
                    foreach (ulong reference in refs)
                    {
                        SharedEntity entity = main_.getSharedEntityById(reference);
                        if (entity != null)
                        {
                            entity.subscribedByServerRecursive();
                        }
                    }
                }
            }
        }

        internal void unSubscribedByServerRecursive()
        {
            // Mirror of subscribedByServerRecursive: clearing the flag before recursing stops
            // cycles.
            if (subscribed_)
            {
                subscribed_ = false;
                IEnumerable<ulong> refs = References;
                if (refs != null)
                {
                    foreach (ulong reference in refs)
                    {
                        SharedEntity entity = main_.getSharedEntityById(reference);
                        if (entity != null)
                        {
                            entity.unSubscribedByServerRecursive();
                        }
                    }
                }
            }
        }

        internal bool TryFireFieldEvent(ushort Field__, RawData data)
        {
            // Without round info the event fires now and true is returned. Otherwise it is queued
            // in the round info and false tells the caller it was deferred.
            if (roundInfo == null)
            {
                FireFieldEvent(Field__, data);
                return true;
            }

            roundInfo.AddEvent(Field__, data, 0);
            return false;
        }

        internal void FireFieldEvent(ushort Field__, RawData data)
        {
            MessageReader reader = MessageReader.FromRawData(data);
            // The start position is saved so that, if the handler did not consume the whole event,
            // the reader can be rewound and passed with the raw data to StoreFailedFieldEvent.
            int pos = reader.getPosition();
            getHandler().onCallField(Field__, reader);
            if (!reader.isEventFullyReceived())
            {
                reader.setPosition(pos);
                main_.StoreFailedFieldEvent(this as SharedEntity, Field__, data, reader);
            }
        }

        public void RemoteRoundChanged(int round)
        {
            roundInfo.RemoteRoundFinished(round);
        }

        public override void SetRoundBased(int roundTimeInMs)
        {
            base.SetRoundBased(roundTimeInMs);
            // The round timer starts here only when the client is not queued.
            if (!main_.IsQueued)
            {
                roundInfo.StartTimer();
            }
        }

        public override void onTriggerRoundBasedEvent(ushort field, RawData rawData, ulong sender)
        {
            // Round-based events that come due are delivered directly, and the sender id is not
            // used.
            FireFieldEvent(field, rawData );
        }

        public override void onCallExternRoundMovedHandler()
        {
            // Forwards the current round only while a live handler exists.
            if (getHandler() != null)
            {
                getHandler().onRoundMove(CurrentRound);   
            }
        }

        public override void onRoundFinished()
        {
        }
    }
}
