/*
 * Wraps a shared network entity for the client and links it to an optional events handler; this
 * type carries no data fields of its own. An object can come into being in three ways. Create
 * builds a local one with id 0. readFromStream reuses or builds the object for a received id and
 * attaches a factory-made handler once. readReferenceFromStream resolves a reference id to a
 * registered object, or builds a new object for that id. With networking off, no entity exists and
 * APlayEntityId returns a test id taken at construction. Members that dereference entity without a
 * check need networking on and an init call first.
 */
using System;

using TormeTo;
using TormeTo.Protocol;
using TormeTo.Entities;
using TormeTo.Logging;
using TormeTo.Designed;

using JalroRix;
using JalroRix.Entities;
using JalroRix.Designed;


namespace PrilaVik.Generated.Intern.Client
{
	public class __ActionResponse : __IActionResponseAPImpl, APInitOb, ISharedEntityEvents, IActiveComplexTypeOwner
	{
		#region internal
		
		internal static __ActionResponse __firstObject__;
	
		private __IActionResponseAPEvents handler_ = null;

		internal SharedEntity entity = null;
		internal ulong entityIdForTest;

		private bool loadingFinished_ = false;

		public __ActionResponse()
		{
			// With networking off, each instance draws an id from Test at construction, so
			// APlayEntityId has a value to return without an entity.
			if (!APClient.NetworkingEnabled) entityIdForTest = Test.GetNextIdForTest();
		}

		/// <summary>
		/// Runs when the object is garbage-collected. If networking is on and an entity is
		/// attached, it logs and destroys that shared entity so it goes away along with this
		/// object.
		/// </summary>
		~__ActionResponse()
		{
			handler_ = null;
			if (APClient.NetworkingEnabled && entity != null)
			{
				Logger.LogDesigned(1, "deleting ActionResponse " + entity.getId(), "Client.Designed");
				entity.Destroy();
				entity = null;
			}
		}
		
		public virtual ulong APlayEntityId
		{
			get { 
				if (APClient.NetworkingEnabled) return entity.getId();
				return entityIdForTest;
			}
		}


		public virtual __IActionResponseAPEvents ActionResponseHandler
		{
			get { return handler_; }
			set
			{
				handler_ = value;
				if(APClient.NetworkingEnabled)
				{
				}
			}
		}

		

		

		/// <summary>
		/// Creates the entity only when networking is on; otherwise entity stays null, and later
		/// unguarded calls on it must not run.
		/// </summary>
		public void __InitActionResponse(ulong id)
		{
			if(APClient.NetworkingEnabled)
			{
				APClient client = APClient.getInstance();
				entity = APClient.getInstance().createSharedEntity(id, 3u);
				entity.setDesignedHandler(this);
			}
		}

		/// <summary>
		/// Returns false only while readFromStream has set the initializer around the factory call
		/// that creates the handler, and true at all other times.
		/// </summary>
		public virtual bool RequiresInit()
		{
			return APlayInitializer.GetInitializer() == null;
		
		}

		/// <summary>
		/// Order matters: the entity must exist before loadingFinished, which calls into it under
		/// networking. Id 0 is passed for a locally created object.
		/// </summary>
		public static __ActionResponse Create()
		{
			__ActionResponse activeObject = new __ActionResponse();
			activeObject.__InitActionResponse(0);
			activeObject.__spreadSubEntitySetup();
			activeObject.loadingFinished(0);
			return activeObject;
		}

		internal virtual void __initActionResponseValues()
		{
			loadingFinished_ = false;
		}



		/// <summary>
		/// A reference id of 0 means no object and yields null, matching the 0 that
		/// writeReferenceToStream writes when no entity is attached. For a nonzero id with nothing
		/// registered, a new object bound to that id is returned and the id is recorded on the
		/// reader as a failed reference.
		/// </summary>
		public static __ActionResponse readReferenceFromStream(MessageReader reader_)
		{
			ulong id = reader_.read_Reference();
			if (id != 0)
			{
				__ActionResponse activeObject = new __ActionResponse();
				activeObject = __getReference(id);
				if(activeObject == null && id != 0)
				{
					Logger.LogDesigned(1, "Entity[ActionResponse] is not yet introduced cross link? " + id, "Client.Designed");
					activeObject = new __ActionResponse();
					activeObject.__InitActionResponse(id);
					/*only on client API*/reader_.addFailedReference(id);
				}
				return activeObject;
			}
			else
			{
				APClient client = APClient.getInstance();


				return null;
			}
		}

		public static __ActionResponse __getReference(ulong id)
        {
            // The explicit cast throws InvalidCastException if the object registered for this id
            // is of another type. A null lookup result passes through as null.
            __ActionResponse result = (__ActionResponse)APClient.getInstance().getSharedEntityEvents(id);

			return result;
		}
		
		public virtual void loadingFinished(byte reason)
		{
			loadingFinished_ = true;
			// Entity is null whenever networking is off, so there is nothing to notify then.
			if (APClient.NetworkingEnabled) entity.LoadingFinished(reason);
		}

		

		public virtual void writeReferenceToStream(MessageWriter writer_)
		{
			if(entity != null) {
				writer_.write_Reference(entity.getId());
			} else {
				writer_.write_Reference(0);
			}
		}

		public virtual ulong getReferenceId()
		{
			return entity.getId();
		}

		internal virtual void __activateHandler()
		{
			entity.setDesignedHandler(this);
		}
		
		public virtual MessageWriter getFullDataState()
		{
			MessageWriter data = new MessageWriter();
			return data;
		}

		public virtual string getPKValue()
		{
			string pk="";
			
			return pk;
		}

		/// <summary>
		/// Serializes through writeToStream, which writes nothing for this type, so the writer
		/// returned is empty.
		/// </summary>
		public virtual MessageWriter getDataState()
		{
			MessageWriter data = new MessageWriter();
			writeToStream(data);
			return data;
		}

		public virtual MessageWriter getReferenceState()
		{
			MessageWriter data = new MessageWriter();
			return data;
		}

		public virtual void onRoundMove(int round)
		{
		}

		public virtual void onActiveFieldSet(int fieldId, MessageWriter data, bool intern)
		{
		}

		internal virtual void __setEntity(SharedEntity entity_)
		{
			entity = entity_;
			entity.setDesignedHandler(this);
		}
		public virtual SharedEntity __getEntity()
		{
			return entity;
		}
		
		//only in client API
		public virtual bool isOwned()
		{
			if (APClient.NetworkingEnabled)
			{
				return entity.isOwned();
			}
			else
			{
				return false;
			}
		}

        // subscription of objects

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

		
		public virtual void onCallField(UInt16 field, MessageReader reader_)
		{
		
		}

		public virtual __IActionResponseAPEvents __GetExternActionResponse()
		{
			return handler_;
		}

		/// <summary>
		/// Reuses the object registered for id or builds one, then resets its values. Only the
		/// first time, while no handler is set, it activates the handler, creates one through the
		/// factory and reports loadingFinished with reason 2. The initializer is set to this object
		/// for the factory call and cleared afterwards.
		/// </summary>
		public static __ActionResponse readFromStream(ulong id, MessageReader reader_)
		{
			APClient client = APClient.getInstance();
			__ActionResponse activeObject = __getReference(id);
			
			if (activeObject == null)
			{
				activeObject = new __ActionResponse();
				activeObject.__InitActionResponse(id);
			}


			activeObject.__initActionResponseValues();
			
			if (activeObject.ActionResponseHandler == null)
			{
				activeObject.__activateHandler();
				APlayInitializer.SetInitializer(activeObject);
				activeObject.ActionResponseHandler = DesignedClient.__getInstance().Factory.CreateActionResponseEvents();
				APlayInitializer.SetInitializer(null);

				activeObject.loadingFinished(2);
			}
			return activeObject;
		}
		public virtual void writeToStream(MessageWriter writer_)
		{
		}
		#endregion

	}
}
