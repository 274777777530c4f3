/*
 * Represents a shared entity held by an APClient. It tracks whether this client owns the entity,
 * when it was created, and an order number per id. The numbers are kept in a static map so every
 * instance for the same id gets the same number. An id of 0 means the entity is created locally
 * and receives an id from the client's SharedEntityManager. onReplaceEntityId later moves the
 * entity to a new id in that manager.
 */
using System;
using TormeTo.Protocol;
using TormeTo.Designed;
using TormeTo.Logging;
using JalroRix.Designed;
using TormeTo.Entities;
using TormeTo.Collections;
using TormeTo.DataTypes;
using TormeTo.Protocol.APlayLevel;

namespace JalroRix.Entities
{
	public class SharedEntity : Entity
	{
        /// <summary>
        /// Next order number to hand out; it is shared by all instances.
        /// </summary>
        protected static int orderIds = 1;
        protected static ThreadSafeMap<ulong, int> test_KnownEntities = new ThreadSafeMap<ulong, int>();
	    
	    private bool owned_;
		private bool idRangeRequested_;
		private ThreadSafeSet<uint> subToBeIntroduced;
		private DateTime createTime;
        private int _testOrderId;
        private APClient main;

		internal SharedEntity(APClient main, ulong id, uint type, DesignedEntityType def) : base(main.EntityManger, id, type, def)
		{
		    this.main = main;
		    owned_ = false;
			idRangeRequested_ = false;
			subToBeIntroduced = new ThreadSafeSet<uint>();
			
			createTime = DateTime.Now;
			// A zero id gets a fresh local id from the manager instead of an order number.
			if (id == 0) {
			    domainNum = "";
				id_ = main.EntityManger.getNextLocalId ();
			}
            else if (test_KnownEntities.contains(id))
            {
                TestOrderId = test_KnownEntities.get (id);
            }
            else
            {
                // The lock makes reading and incrementing orderIds atomic across constructing
                // threads; for example, the first two new ids get 1 and 2.
                lock(test_KnownEntities)
                {
                    TestOrderId = orderIds++;
                }
                test_KnownEntities.add (id, TestOrderId);
            }
		}
		
		public int getMsSinceCreate(){
			return (int) (DateTime.Now - createTime).TotalMilliseconds;
		}
		
		public void setOwned(bool o){
			logger.Debug("set owned "+id_);
			owned_ = o;
		}
		
		public bool isOwned(){
			return owned_;
		}

		/// <summary>
		/// Creation is allowed for owned entities or when the client is an admin.
		/// </summary>
		private bool CreateAllowed()
		{
			return isOwned() || main.isAdmin;
		}
        
		public void checkExistence(MessageReader reader){
		}

        /// <summary>
        /// Both arguments are ignored, so the result is the same order number for any record type.
        /// </summary>
        public int GetTestOrderIdForRecord (int type, bool ownedOnly)
        {
            return TestOrderId;
        }

	    internal void onReplaceEntityId (ulong oldId__, ulong newId__)
	    {
            // The description is taken before the id changes so the log shows both the old and the
            // new identity.
            string oldDescription = ToString ();
            id_ = newId__;
            main.EntityManger.replaceEntity (oldId__, this, newId__);
            fixupIdRelatedInformations ();
	        logger.Debug ("Another server took over " + oldDescription + " as " + this);
	    }

	    public int TestOrderId
        {
            get { return _testOrderId; }
            set { _testOrderId = value; }
        }

		public override ulong getId(){
			return base.getId ();
		}
		
		public override ISharedEntityEvents getHandler(){
			return base.getHandler ();
		}

		public override ushort getType()
		{
			return base.getType ();
		}
	}
}
