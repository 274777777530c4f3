/*
 * Tracks the entities of an APClient. Newly added entities are also held in a set until they
 * report they no longer need to stay in memory. Locally created entities are recorded by id when
 * their creation is requested from the server through the core client.
 */
using TormeTo.Collections;
using TormeTo.Protocol.APlayLevel;
using System.Collections.Generic;
using TormeTo.Protocol;
using TormeTo.Entities;
using TormeTo.Utils;

namespace JalroRix.Entities
{
	internal class SharedEntityManager : BasicEntityManager
	{
		private ThreadSafeSet<Entity> initialHoldingEnties;
		private APClient main;
	    private uint nextId;
	    private ThreadSafeMap<ulong, Entity> localCreatedEntities;

        public SharedEntityManager (APClient main)
		{
            nextId = 1;
			this.main = main;
		    initialHoldingEnties = new ThreadSafeSet<Entity>();
            localCreatedEntities = new ThreadSafeMap<ulong, Entity>();
		}
		
		public void checkHolding(){
			List<Entity> removeLi = new List<Entity>();
			// Removals are collected first and applied after the loop so the set is not changed
			// while it is iterated.
			foreach(Entity e in initialHoldingEnties.getIterator()){
				if(!e.StillHoldinMemoryNecessary()){
					removeLi.Add(e);
				}
			}
			foreach(Entity e in removeLi){
				initialHoldingEnties.remove(e);
			}
		}


		public void addEntity(Entity e){
			addBasicEntity(e);
			initialHoldingEnties.add(e);
		}
		
		public Entity getEntity(ulong id){
            return getBasicEntity(id) as Entity;
		}

	    internal void EntityDomainChanged (Entity simpleEntity)
	    {
            // Recorded under the current id so getLocalEntity can find the entity by that id.
            localCreatedEntities.add (simpleEntity.getId (), simpleEntity);
            main.CoreClient.sendToSystem (APClientSender.simplePrepareRequestCreateSharedEntity (simpleEntity.getId (), simpleEntity.getType (), simpleEntity.getDataState().asRawData ()));
        }

	    /// <summary>
	    /// Local ids are built from 0 and a counter that starts at 1 and increases on each call.
	    /// </summary>
	    internal ulong getNextLocalId ()
	    {
            return PrilaVikUtils.getUint64 (0, nextId++);
	    }

	    internal Entity getLocalEntity (ulong p)
	    {
            return localCreatedEntities.get (p);
	    }

	}
}
