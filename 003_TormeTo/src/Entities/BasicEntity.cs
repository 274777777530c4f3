/*
 * Abstract base for entities: stores the 64-bit id, type number, designed definition and owning
 * manager, and derives the owner server id and per-server id from the id. Round-based timing is
 * optional; roundInfo stays null until SetRoundBased, and the round accessors then return 0, or -1
 * for CurrentRound, instead of failing. Subclasses supply the three round callbacks and may
 * override the field-call hooks, which by default do nothing or return null. Destroy hands the
 * entity back to the manager, and ids it replaced are kept for getOldIds.
 */
using System;
using TormeTo.Collections;
using TormeTo.Protocol;
using TormeTo.Utils;
using System.Collections.Generic;
using TormeTo.DataTypes;
using TormeTo.Designed;
using TormeTo.Logging;

namespace TormeTo.Entities
{
    /// <summary>
    /// basic entity
    /// </summary>
    public abstract class BasicEntity : IRoundBasedEntityReceiver
    {
        /// <summary>
        /// One logger shared by every subclass, named after BasicEntity.
        /// </summary>
        protected static ILogger logger = LogManager.GetLoggerByType(typeof(BasicEntity));

        public BasicEntity(BasicEntityManager manager, ulong id, ushort type, DesignedEntityType def)
        {
            // Null roundInfo marks an entity that is not round-based; the accessors below test for
            // it.
            roundInfo = null;

            this.manager = manager;

            this.type_ = type;
            this.def = def;

            this.id_ = id;
            this.oldIds = new ThreadSafeSet<ulong>();
            // Must run after id_ is assigned, because it derives ownerServerId and idOnServer_
            // from it; being virtual, a subclass override runs here before the subclass
            // constructor body has executed.
            fixupIdRelatedInformations();

            // A new entity starts flagged as changed, while initializedByDesigned_ stays false
            // until dataChanged is first called.
            this.hasDataChanged = true;
            this.initTime = DateTime.Now;
            initializedByDesigned_ = false;
        }

        /// <summary>
        /// Finalizer that only logs, and only when debug logging is enabled.
        /// </summary>
        ~BasicEntity()
        {
            if (logger.IsDebugEnabled) logger.Debug(this.ToString() + " destroyed by GC");
        }

        /// <summary>
        /// Replaces any earlier roundInfo; must be called before StartRoundBasedTimer, which
        /// dereferences roundInfo without a null check.
        /// </summary>
        public virtual void SetRoundBased(int roundTimeInMs)
        {
            roundInfo = new RoundBasedEntityInfo(roundTimeInMs, this);
        }

        public virtual void StartRoundBasedTimer()
        {
            roundInfo.StartTimer();
        }

        /// <summary>
        /// Does nothing for entities that were never made round-based.
        /// </summary>
        public virtual void FrameMove()
        {
            if (roundInfo != null)
            {
                roundInfo.FrameMoved();
            }
        }

        /// <see cref="RoundBasedEntityInfo.getFactorBetweenRounds"/>
        public float getFactorBetweenRounds()
        {
            // Non-round-based entities report 0 here and in the other round accessors.
            if (roundInfo == null)
                return 0f;

            return roundInfo.getFactorBetweenRounds();
        }

        /// <see cref="RoundBasedEntityInfo.getAverageRoundsBehind"/>
        public float getAverageRoundsBehind()
        {
            if (roundInfo == null)
                return 0f;

            return roundInfo.getAverageRoundsBehind();
        }

        /// <see cref="RoundBasedEntityInfo.getAverageMsTimeBehind"/>
        public int getAverageMsTimeBehind()
        {
            if (roundInfo == null)
                return 0;

            return roundInfo.getAverageMsTimeBehind();
        }

        /// <see cref="RoundBasedEntityInfo.RoundTimeInMS"/>
        public int getRoundTimeInMs()
        {
            if (roundInfo == null)
                return 0;

            return roundInfo.RoundTimeInMS;
        }

        /// <see cref="RoundBasedEntityInfo.Round"/>
        public int CurrentRound
        {
            get
            {
                // -1 tells a non-round-based entity apart from one in round 0.
                if (roundInfo == null)
                    return -1;

                return roundInfo.Round;
            }
        }

        /// <summary>
        /// init information regarding the server id and the servers entity id
        /// after the id has changed or has been fetched
        /// </summary>
        public virtual void fixupIdRelatedInformations()
        {
            // Call again whenever id_ changes so ToString and getOwnerServerId reflect the new id.
            ownerServerId = PrilaVikUtils.getLowUInt(this.id_);
            idOnServer_ = PrilaVikUtils.getHighUInt(this.id_);
        }

        public override string ToString()
        {
            if (def == null)
            {
                return "def=null(error)  " + idOnServer_ + "@" + ownerServerId;
            }

            // Formats as the type name, then idOnServer_@ownerServerId; with idOnServer_ 7 and
            // ownerServerId 2 the text ends in "7@2".
            return def.getName() + " " + idOnServer_ + "@" + ownerServerId;
        }

        ///<see cref="IEntity.destroy"/>
        public virtual void Destroy()
        {
            logger.Debug(this + " Destroy called (now GC can delete it)");
            this.manager.removeEntity(this);
        }

        /// <summary>
        /// get server which owns this entity
        /// </summary>
        /// <returns>owner server id</returns>
        public uint getOwnerServerId()
        {
            return this.ownerServerId;
        }

        ///<see cref="DesignedEntity.getFieldDef"/>
        public DesignedEntityType getFieldDef()
        {
            return def;
        }

        ///<see cref="DesignedEntity.getDef"/>
        public DesignedEntityType getDef()
        {
            return def;
        }

        ///<see cref="BasicEntityManager.setDataChanged"/>
        public virtual void dataChanged()
        {
            // Also marks the entity as initialized by designed code; that flag is never reset
            // afterwards in this class.
            initializedByDesigned_ = true;
            this.hasDataChanged = true;
        }

        bool initializedByDesigned_;
        public bool InitializedByDesignedCode { get { return initializedByDesigned_; } }

        ///<see cref="IEntity.callField"/>
        public virtual void callField(ushort fieldId, MessageWriter data) { }

        ///<see cref="IEntity.callFieldWithReturn"/>
        public virtual MessageReader callFieldWithReturn(ushort fieldId, MessageWriter data) { return null; }

        ///<see cref="IEntity.callFieldWithReturnDelegate"/>
        public virtual void callFieldWithReturnDelegate(ushort fieldId, MessageWriter data, Delegates.MessageReaderDelegate messageReaderDelegate) { }

        ///<see cref="IEntity.getId"/>
        public virtual ulong getId()
        {
            return id_;
        }

        ///<see cref="IEntity.getType"/>
        public virtual ushort getType()
        {
            return type_;
        }

        internal void addReplaced(ulong oldId)
        {
            // Keeps a previous id so getOldIds can still list it after the entity's id was
            // replaced.
            oldIds.add(oldId);
        }

        public IEnumerable<ulong> getOldIds()
        {
            return this.oldIds.getIterator();
        }

        /// <summary>
        /// Round callbacks every concrete entity must implement.
        /// </summary>
        public abstract void onCallExternRoundMovedHandler();
        public abstract void onRoundFinished();
        public abstract void onTriggerRoundBasedEvent(ushort field, RawData rawData, ulong Sender);

        protected ulong id_;
        protected ushort type_;
        protected DesignedEntityType def;

        protected bool hasDataChanged;
        protected uint ownerServerId;
        protected DateTime initTime;
        private BasicEntityManager manager;
        private ThreadSafeSet<ulong> oldIds;
        protected uint idOnServer_;
        protected RoundBasedEntityInfo roundInfo;
    }
}
