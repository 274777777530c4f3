/*
 * Holds one pending entity event with the entity ids it still waits for, and keeps entity handlers
 * referenced until Released is called.
 */
using TormeTo.Protocol.APlayLevel;
using TormeTo.DataTypes;
using TormeTo.Collections;
using JalroRix.Designed;

namespace JalroRix
{
	class QueuedEntityEvent
	{
		public ulong entity;
		public ushort field = 0;
		public EntityList entities = null;
		public RawData data = null;
		public int event_ = 0;
		public ThreadSafeSet<ulong> requiredEntities;
		
		private ThreadSafeList<ISharedEntityEvents> holdingEntities;
		
		public QueuedEntityEvent ()
		{
			entity = 0;
			requiredEntities = new ThreadSafeSet<ulong>();
			holdingEntities = new ThreadSafeList<ISharedEntityEvents>() ;
		}
		
		public void addRequiredEntity(ulong id){
			requiredEntities.add(id);
		}
		
		/// <summary>
		/// Returns whether no ids remain: with {5, 7} required, removing 5 gives false, and then
		/// removing 7 gives true.
		/// </summary>
		public bool removeRequiredEntity(ulong id){
			requiredEntities.remove(id);
			return requiredEntities.size() == 0;
		}

		internal void addHoldingEntity(Entities.SharedEntity entity)
		{
			holdingEntities.add(entity.getHandler());
		}
		
		internal void Released()
		{
			holdingEntities.clear();
		}
	}
}
