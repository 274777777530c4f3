/*
 * Wraps a shared network entity for the client, links it to an events handler and keeps one string
 * field, AccountHash, in step between client and server. Outgoing calls come from the AccountHash
 * setter and the five function methods. They write their arguments into a MessageWriter and send
 * them through entity.callField under a numeric field id. With recording on, the function methods
 * also pass a record to RecordEvent. Incoming calls arrive in onCallField, which switches on the
 * same ids: 5 updates AccountHash, 0–4 only read and log, and 6–9 decode arguments and forward
 * them to the handler.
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
	public class __MetaGameplayCommunicationObject : __IMetaGameplayCommunicationObjectAPImpl, APInitOb, ISharedEntityEvents, IActiveComplexTypeOwner
	{
		#region internal
		
		internal static __MetaGameplayCommunicationObject __firstObject__;
	
		private __IMetaGameplayCommunicationObjectAPEvents handler_ = null;

		internal SharedEntity entity = null;
		internal ulong entityIdForTest;

		private bool loadingFinished_ = false;

		public __MetaGameplayCommunicationObject()
		{
			// With networking off, each instance draws an id from Test at construction, so
			// APlayEntityId can return it without an entity.
			if (!APClient.NetworkingEnabled) entityIdForTest = Test.GetNextIdForTest();
		}

		/// <summary>
		/// Runs when the object is garbage-collected. If networking is on and an entity is
		/// attached, it logs and destroys that shared entity.
		/// </summary>
		~__MetaGameplayCommunicationObject()
		{
			handler_ = null;
			if (APClient.NetworkingEnabled && entity != null)
			{
				Logger.LogDesigned(1, "deleting MetaGameplayCommunicationObject " + entity.getId(), "Client.Designed");
				entity.Destroy();
				entity = null;
			}
		}
		
		/// <summary>
		/// With networking on, this needs an attached entity; with it off, it returns the test id
		/// taken at construction.
		/// </summary>
		public virtual ulong APlayEntityId
		{
			get { 
				if (APClient.NetworkingEnabled) return entity.getId();
				return entityIdForTest;
			}
		}


		/// <summary>
		/// The setter does nothing beyond storing the value. readFromStream treats a null handler
		/// as the sign that the object has not yet been set up.
		/// </summary>
		public virtual __IMetaGameplayCommunicationObjectAPEvents MetaGameplayCommunicationObjectHandler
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
		/// Cached value, null after init. The setter sends it out, readFromStream and onCallField
		/// case 5 fill it in, and writeToStream and getFullDataState write it.
		/// </summary>
		protected string AccountHash_ = null;

		public virtual string AccountHash
		{
			set
			{
				// The string != compares contents, so setting an equal string sends nothing. For
				// example, setting "a" and then "a" again stops at this check the second time.
				if (AccountHash_ != value)
				{
					string old = AccountHash_;
					AccountHash_ = value;
					
					MessageWriter data = new MessageWriter();
					
					// The cached value is updated even with networking off; only the notification
					// is skipped. With networking on, the entity is marked changed and the new
					// value goes out as field 5, the same id onCallField uses to apply an incoming
					// value.
					if (APClient.NetworkingEnabled)
					{
						entity.dataChanged();
						data.write_WString(AccountHash_);
						entity.callField((ushort)5, data);
					}
				}
			}
			get { return AccountHash_; }
		}

		

		/// <summary>
		/// The entity is created only under networking. AccountHash_ is reset to null, so an object
		/// set up here has no value until readFromStream or field 5 supplies one.
		/// </summary>
		public void __InitMetaGameplayCommunicationObject(ulong id)
		{
			if(APClient.NetworkingEnabled)
			{
				APClient client = APClient.getInstance();
				entity = APClient.getInstance().createSharedEntity(id, 10u);
				entity.setDesignedHandler(this);
			}
			AccountHash_ = null;
		}

		public virtual bool RequiresInit()
		{
			return APlayInitializer.GetInitializer() == null;
		
		}

		/// <summary>
		/// Order matters: the entity must exist before loadingFinished notifies it. Id 0 is used
		/// for a locally created object.
		/// </summary>
		public static __MetaGameplayCommunicationObject Create()
		{
			__MetaGameplayCommunicationObject activeObject = new __MetaGameplayCommunicationObject();
			activeObject.__InitMetaGameplayCommunicationObject(0);
			activeObject.__spreadSubEntitySetup();
			activeObject.loadingFinished(0);
			return activeObject;
		}

		/// <summary>
		/// Called by readFromStream with the decoded string. It marks loading as unfinished until
		/// loadingFinished runs again.
		/// </summary>
		internal virtual void __initMetaGameplayCommunicationObjectValues(string AccountHash__)
		{
			loadingFinished_ = false;
			AccountHash_ = AccountHash__;
		}



		/// <summary>
		/// An id of 0 yields null, matching the 0 that writeReferenceToStream writes when no entity
		/// is attached. For a nonzero id with nothing registered, a new object bound to that id is
		/// returned and the id is recorded on the reader as a failed reference.
		/// </summary>
		public static __MetaGameplayCommunicationObject readReferenceFromStream(MessageReader reader_)
		{
			ulong id = reader_.read_Reference();
			if (id != 0)
			{
				__MetaGameplayCommunicationObject activeObject = new __MetaGameplayCommunicationObject();
				activeObject = __getReference(id);
				if(activeObject == null && id != 0)
				{
					Logger.LogDesigned(1, "Entity[MetaGameplayCommunicationObject] is not yet introduced cross link? " + id, "Client.Designed");
					activeObject = new __MetaGameplayCommunicationObject();
					activeObject.__InitMetaGameplayCommunicationObject(id);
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

		public static __MetaGameplayCommunicationObject __getReference(ulong id)
        {
            // The explicit cast throws InvalidCastException if the object registered for this id
            // is of another type; a null lookup gives null.
            __MetaGameplayCommunicationObject result = (__MetaGameplayCommunicationObject)APClient.getInstance().getSharedEntityEvents(id);

			return result;
		}
		
		public virtual void loadingFinished(byte reason)
		{
			loadingFinished_ = true;
			// Guarded on entity itself rather than on NetworkingEnabled, so it only sets the flag
			// when no entity is attached.
			if (entity != null) entity.LoadingFinished(reason);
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
			// Dereferences entity without a check, so an entity must be attached first.
			return entity.getId();
		}

		internal virtual void __activateHandler()
		{
			entity.setDesignedHandler(this);
		}
		
		/// <summary>
		/// Writes the same single WString that writeToStream writes and readFromStream reads.
		/// </summary>
		public virtual MessageWriter getFullDataState()
		{
			MessageWriter data = new MessageWriter();
			data.write_WString(AccountHash_);
			return data;
		}

		public virtual string getPKValue()
		{
			string pk="";
			
			return pk;
		}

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
		

		// Function API

		
		public virtual void SendMessage(string serializedMessage__, ulong responseId__)
		{
			
			// Recording and networking are checked separately, so either, both or neither may run.
			// The record holds uint16 10, uint8 1 and function index 0, then the message and
			// response id. The network payload is just the message and response id, sent as field
			// 0 and read in that order by onCallField case 0.
			if (APClient.RecordingEnabled)			
			{
				MessageWriter messageWriter = new MessageWriter();
				
				messageWriter.write_uint16((ushort)10);
				if (this != null) messageWriter.write_uint8(1); else messageWriter.write_uint8(0);
				messageWriter.write_uint16((ushort)0);
				messageWriter.write_WString(serializedMessage__);
				messageWriter.write_uint64(responseId__);
				APClient.getInstance().RecordEvent(messageWriter);
			}
			
			if (APClient.NetworkingEnabled)
			{
				MessageWriter messageWriter = new MessageWriter();
				messageWriter.write_WString(serializedMessage__);
				messageWriter.write_uint64(responseId__);
				entity.callField((ushort)0, messageWriter);
			}
		}
		
		/// <summary>
		/// The record holds index 1 followed by map and loadout. The network payload holds
		/// opponent1, map and loadout in that order, sent as field 1 and read in the same order by
		/// onCallField case 1.
		/// </summary>
		public virtual void StartPvEMission(string opponent1__, string map__, string loadout__)
		{
			
			if (APClient.RecordingEnabled)			
			{
				MessageWriter messageWriter = new MessageWriter();
				
				messageWriter.write_uint16((ushort)10);
				if (this != null) messageWriter.write_uint8(1); else messageWriter.write_uint8(0);
				messageWriter.write_uint16((ushort)1);
				messageWriter.write_WString(map__);
				messageWriter.write_WString(loadout__);
				APClient.getInstance().RecordEvent(messageWriter);
			}
			
			if (APClient.NetworkingEnabled)
			{
				MessageWriter messageWriter = new MessageWriter();
				messageWriter.write_WString(opponent1__);
				messageWriter.write_WString(map__);
				messageWriter.write_WString(loadout__);
				entity.callField((ushort)1, messageWriter);
			}
		}
		
		/// <summary>
		/// The record holds index 2 followed by map and loadout. The network payload holds both
		/// opponents, map and loadout, sent as field 2 and read back by case 2.
		/// </summary>
		public virtual void StartPvPMission(string opponent1__, string opponent2__, string map__, string loadout__)
		{
			
			if (APClient.RecordingEnabled)			
			{
				MessageWriter messageWriter = new MessageWriter();
				
				messageWriter.write_uint16((ushort)10);
				if (this != null) messageWriter.write_uint8(1); else messageWriter.write_uint8(0);
				messageWriter.write_uint16((ushort)2);
				messageWriter.write_WString(map__);
				messageWriter.write_WString(loadout__);
				APClient.getInstance().RecordEvent(messageWriter);
			}
			
			if (APClient.NetworkingEnabled)
			{
				MessageWriter messageWriter = new MessageWriter();
				messageWriter.write_WString(opponent1__);
				messageWriter.write_WString(opponent2__);
				messageWriter.write_WString(map__);
				messageWriter.write_WString(loadout__);
				entity.callField((ushort)2, messageWriter);
			}
		}
		
		/// <summary>
		/// The record and the field 3 payload both carry the single request string.
		/// </summary>
		public virtual void PreparePvEMatch(string request__)
		{
			
			if (APClient.RecordingEnabled)			
			{
				MessageWriter messageWriter = new MessageWriter();
				
				messageWriter.write_uint16((ushort)10);
				if (this != null) messageWriter.write_uint8(1); else messageWriter.write_uint8(0);
				messageWriter.write_uint16((ushort)3);
				messageWriter.write_WString(request__);
				APClient.getInstance().RecordEvent(messageWriter);
			}
			
			if (APClient.NetworkingEnabled)
			{
				MessageWriter messageWriter = new MessageWriter();
				messageWriter.write_WString(request__);
				entity.callField((ushort)3, messageWriter);
			}
		}
		
		/// <summary>
		/// The record holds index 4 and the request. The field 4 payload holds opponent1, opponent2
		/// and request, in the order case 4 reads them.
		/// </summary>
		public virtual void PreparePvPMatch(string opponent1__, string opponent2__, string request__)
		{
			
			if (APClient.RecordingEnabled)			
			{
				MessageWriter messageWriter = new MessageWriter();
				
				messageWriter.write_uint16((ushort)10);
				if (this != null) messageWriter.write_uint8(1); else messageWriter.write_uint8(0);
				messageWriter.write_uint16((ushort)4);
				messageWriter.write_WString(request__);
				APClient.getInstance().RecordEvent(messageWriter);
			}
			
			if (APClient.NetworkingEnabled)
			{
				MessageWriter messageWriter = new MessageWriter();
				messageWriter.write_WString(opponent1__);
				messageWriter.write_WString(opponent2__);
				messageWriter.write_WString(request__);
				entity.callField((ushort)4, messageWriter);
			}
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

		
		/// <summary>
		/// Each case must read exactly the values the sender wrote, in the same order, because the
		/// values come back from reader_ one after another.
		/// </summary>
		public virtual void onCallField(UInt16 field, MessageReader reader_)
		{
		
			switch (field)				
                {
                    // The value is always read, but it replaces the cache only once the event is
                    // fully received. The setter is bypassed, so no field 5 is sent back and no
                    // handler is told.
                    case 5:
                     {
                        string __old = null;
                        string value = null;
                        value = reader_.read_WString();
                        __old = AccountHash_;
                        if (reader_.isEventFullyReceived())
                        {
                            AccountHash_ = value;
                        }
                        break;
                     }
				// Ids 0–4 match the outgoing function calls. These cases read the arguments in
				// send order and only log; no handler is called.
				case 0:
				 {
				 	Logger.LogDesigned(1, "Receive SendMessage", "Client.Designed");
				 	string serializedMessage__ = null;
					ulong responseId__ = 0;
					serializedMessage__ = reader_.read_WString();
					responseId__ = reader_.read_uint64();
					Logger.LogDesigned(1, "Receive done_ SendMessage", "Client.Designed");
					break;
				 }
				case 1:
				 {
				 	Logger.LogDesigned(1, "Receive StartPvEMission", "Client.Designed");
				 	string opponent1__ = null;
					string map__ = null;
					string loadout__ = null;
					opponent1__ = reader_.read_WString();
					map__ = reader_.read_WString();
					loadout__ = reader_.read_WString();
					Logger.LogDesigned(1, "Receive done_ StartPvEMission", "Client.Designed");
					break;
				 }
				case 2:
				 {
				 	Logger.LogDesigned(1, "Receive StartPvPMission", "Client.Designed");
				 	string opponent1__ = null;
					string opponent2__ = null;
					string map__ = null;
					string loadout__ = null;
					opponent1__ = reader_.read_WString();
					opponent2__ = reader_.read_WString();
					map__ = reader_.read_WString();
					loadout__ = reader_.read_WString();
					Logger.LogDesigned(1, "Receive done_ StartPvPMission", "Client.Designed");
					break;
				 }
				case 3:
				 {
				 	Logger.LogDesigned(1, "Receive PreparePvEMatch", "Client.Designed");
				 	string request__ = null;
					request__ = reader_.read_WString();
					Logger.LogDesigned(1, "Receive done_ PreparePvEMatch", "Client.Designed");
					break;
				 }
				case 4:
				 {
				 	Logger.LogDesigned(1, "Receive PreparePvPMatch", "Client.Designed");
				 	string opponent1__ = null;
					string opponent2__ = null;
					string request__ = null;
					opponent1__ = reader_.read_WString();
					opponent2__ = reader_.read_WString();
					request__ = reader_.read_WString();
					Logger.LogDesigned(1, "Receive done_ PreparePvPMatch", "Client.Designed");
					break;
				 }
				// Reads the mission name and three references; each reference may come back null
				// or as a new object made by readReferenceFromStream. It then packs the name and
				// each reference's extern handler (null for a null reference) into __MissionInfo.
				// The handler is called only once the event is fully received. With no handler
				// set, a warning is logged only when debug messages are enabled.
				case 6:
				 {
				 	Logger.LogDesigned(1, "Receive StartMissionAccepted", "Client.Designed");
				 	__MissionInfo __temp_value = new __MissionInfo();
					string missionName__ = null;
					__GameworldCommunicationObject gameworld__ = new __GameworldCommunicationObject();
					__MissionInstanceCommunicationObject missionInstance__ = new __MissionInstanceCommunicationObject();
					__MissionCommandCommunicationObject missionCommand__ = new __MissionCommandCommunicationObject();
					missionName__ = reader_.read_WString();
					gameworld__ = __GameworldCommunicationObject.readReferenceFromStream(reader_);
					missionInstance__ = __MissionInstanceCommunicationObject.readReferenceFromStream(reader_);
					missionCommand__ = __MissionCommandCommunicationObject.readReferenceFromStream(reader_);
					__temp_value = new __MissionInfo(missionName__, gameworld__ == null?null:gameworld__.__GetExternGameworldCommunicationObject(), missionInstance__ == null?null:missionInstance__.__GetExternMissionInstanceCommunicationObject(), missionCommand__ == null?null:missionCommand__.__GetExternMissionCommandCommunicationObject());
					if (reader_.isEventFullyReceived())
					{
						if(MetaGameplayCommunicationObjectHandler != null)
		 			     {
		 			       	MetaGameplayCommunicationObjectHandler.onInternStartMissionAccepted(__temp_value);
		 			     }
		 			     else
		 		             {
		 		                 	if(APClient.DebugMessagesEnabled)
		 		                 	{
		 			        	Logger.LogDesigned(2, "Handler not set MetaGameplayCommunicationObject.onInternStartMissionAccepted", "Client.Designed");
		 		        	}
		 			     }
		 		}
					Logger.LogDesigned(1, "Receive done_ StartMissionAccepted", "Client.Designed");
					break;
				 }
				// Same pattern with one string. Cases 8 and 9 follow it too, and case 9 also reads
				// a uint64 after the string.
				case 7:
				 {
				 	Logger.LogDesigned(1, "Receive StartMissionCancelled", "Client.Designed");
				 	string __temp_value = null;
					__temp_value = reader_.read_WString();
					if (reader_.isEventFullyReceived())
					{
						if(MetaGameplayCommunicationObjectHandler != null)
		 			     {
		 			       	MetaGameplayCommunicationObjectHandler.onInternStartMissionCancelled(__temp_value);
		 			     }
		 			     else
		 		             {
		 		                 	if(APClient.DebugMessagesEnabled)
		 		                 	{
		 			        	Logger.LogDesigned(2, "Handler not set MetaGameplayCommunicationObject.onInternStartMissionCancelled", "Client.Designed");
		 		        	}
		 			     }
		 		}
					Logger.LogDesigned(1, "Receive done_ StartMissionCancelled", "Client.Designed");
					break;
				 }
				case 8:
				 {
				 	Logger.LogDesigned(1, "Receive MadeMatch", "Client.Designed");
				 	string __temp_value = null;
					__temp_value = reader_.read_WString();
					if (reader_.isEventFullyReceived())
					{
						if(MetaGameplayCommunicationObjectHandler != null)
		 			     {
		 			       	MetaGameplayCommunicationObjectHandler.onInternMadeMatch(__temp_value);
		 			     }
		 			     else
		 		             {
		 		                 	if(APClient.DebugMessagesEnabled)
		 		                 	{
		 			        	Logger.LogDesigned(2, "Handler not set MetaGameplayCommunicationObject.onInternMadeMatch", "Client.Designed");
		 		        	}
		 			     }
		 		}
					Logger.LogDesigned(1, "Receive done_ MadeMatch", "Client.Designed");
					break;
				 }
				case 9:
				 {
				 	Logger.LogDesigned(1, "Receive RespontToMessage", "Client.Designed");
				 	string __temp_value = null;
					ulong __temp_value2 = 0;
					__temp_value = reader_.read_WString();
					__temp_value2 = reader_.read_uint64();
					if (reader_.isEventFullyReceived())
					{
						if(MetaGameplayCommunicationObjectHandler != null)
		 			     {
		 			       	MetaGameplayCommunicationObjectHandler.onInternRespontToMessage(__temp_value, __temp_value2);
		 			     }
		 			     else
		 		             {
		 		                 	if(APClient.DebugMessagesEnabled)
		 		                 	{
		 			        	Logger.LogDesigned(2, "Handler not set MetaGameplayCommunicationObject.onInternRespontToMessage", "Client.Designed");
		 		        	}
		 			     }
		 		}
					Logger.LogDesigned(1, "Receive done_ RespontToMessage", "Client.Designed");
					break;
				 }
			}	
		}

		public virtual __IMetaGameplayCommunicationObjectAPEvents __GetExternMetaGameplayCommunicationObject()
		{
			return handler_;
		}

		/// <summary>
		/// Reads must mirror writeToStream: one WString for AccountHash. The value is applied on
		/// every read. The handler is created, and loadingFinished(2) reported, only on the first
		/// read for the object, while no handler is set. During the factory call the initializer is
		/// set, so RequiresInit returns false there.
		/// </summary>
		public static __MetaGameplayCommunicationObject readFromStream(ulong id, MessageReader reader_)
		{
			APClient client = APClient.getInstance();
			__MetaGameplayCommunicationObject activeObject = __getReference(id);
			
			if (activeObject == null)
			{
				activeObject = new __MetaGameplayCommunicationObject();
				activeObject.__InitMetaGameplayCommunicationObject(id);
			}

			string AccountHash__ = null;
			AccountHash__ = reader_.read_WString();

			activeObject.__initMetaGameplayCommunicationObjectValues(AccountHash__);
			
			if (activeObject.MetaGameplayCommunicationObjectHandler == null)
			{
				activeObject.__activateHandler();
				APlayInitializer.SetInitializer(activeObject);
				activeObject.MetaGameplayCommunicationObjectHandler = DesignedClient.__getInstance().Factory.CreateMetaGameplayCommunicationObjectEvents();
				APlayInitializer.SetInitializer(null);

				activeObject.loadingFinished(2);
			}
			return activeObject;
		}
		/// <summary>
		/// Writes only AccountHash. getDataState returns this, and readFromStream reads it back.
		/// </summary>
		public virtual void writeToStream(MessageWriter writer_)
		{
			writer_.write_WString(AccountHash_);
		}
		#endregion

	}
}
