/*
 * Client-side proxy for a networked shared object. It wraps a SharedEntity obtained from the
 * APClient singleton, sends outgoing calls to it as encoded field calls, and decodes incoming
 * field calls into callbacks on a separately supplied events handler. Instances come from Create,
 * readReferenceFromStream or readFromStream, and each runs __InitGameworldCommunicationObject to
 * bind the entity and register this object with it. readFromStream then installs a handler from
 * the client factory while APlayInitializer holds the instance. With APClient.NetworkingEnabled
 * false, no entity is created, an id from Test is used instead, and outgoing calls do not reach
 * the network.
 */
using JalroRix;
using JalroRix.Entities;
using TormeTo;
using TormeTo.Entities;
using JalroRix.Designed;
using TormeTo.Designed;
using TormeTo.Protocol;
using TormeTo.Logging;
using LogLevel = TormeTo.Logging.APLogLevel;


namespace PrilaVik.Generated.Intern.Client
{
public class __GameworldCommunicationObject : __IGameworldCommunicationObjectAPImpl,APInitOb, ISharedEntityEvents, IActiveComplexTypeOwner
{

	/// <summary>
	/// Null until __InitGameworldCommunicationObject or __setEntity runs, and never set when
	/// networking is off. getReferenceId, Subscribe, unSubscribe, isSubscribed and
	/// __activateHandler dereference it without a check, so they need it bound first.
	/// </summary>
	internal SharedEntity entity;
	/// <summary>
	/// Used only when networking is off: the constructor fills it from Test.GetNextIdForTest and
	/// APlayEntityId returns it.
	/// </summary>
	internal ulong entityIdForTest;
	/// <summary>
	/// Set false by __initGameworldCommunicationObjectValues and true by loadingFinished.
	/// readFromStream always resets it but calls loadingFinished only when no handler is set, so a
	/// repeated read leaves it false.
	/// </summary>
	private bool loadingFinished_;


	/// <summary>
	/// Receiver for decoded incoming events. onCallField checks it for null before each dispatch
	/// and only logs a warning when it is missing.
	/// </summary>
	private __IGameworldCommunicationObjectAPEvents handler_ = null;



	/// <summary>
	/// With networking on this reads through entity, so it needs a bound entity. Otherwise it
	/// returns the locally assigned id.
	/// </summary>
	public virtual ulong APlayEntityId {
		get { 
			if (APClient.NetworkingEnabled) return entity.getId ();
			return entityIdForTest; 

		}
	}

	/// <summary>
	/// Creates no entity. With networking on, the instance has none until
	/// __InitGameworldCommunicationObject or __setEntity is called.
	/// </summary>
	public __GameworldCommunicationObject ()
	{
		if (APClient.NetworkingEnabled) {

		} else {
			entityIdForTest = Test.GetNextIdForTest ();
		}
	}

	/// <summary>
	/// Runs when the garbage collector finalizes the instance. It destroys the shared entity only
	/// if one was bound, so instances made with networking off release nothing.
	/// </summary>
	~__GameworldCommunicationObject ()
	{
		handler_ = null;
		if (APClient.NetworkingEnabled) {
			if (entity != null) {
				Logger.LogDesigned(LogLevel.Debug, "deleting GameworldCommunicationObject " + entity.getId (), "Client.Designed");
				entity.Destroy ();
				entity = null;
			}
		}
	}

	public virtual __IGameworldCommunicationObjectAPEvents GameworldCommunicationObjectHandler {
		get { 
			return handler_;
		}
		// Assigning only stores the value; both networking branches do nothing further.
		set {
			handler_ = value;
			if (APClient.NetworkingEnabled) {

				
			} else {
			}

		}
	}

	// init entity
	public void __InitGameworldCommunicationObject (ulong id) 
	{
		// Create passes id 0 for a new entity, while readFromStream and readReferenceFromStream
		// pass a known id. The constant 9 is the same value SendTurnTime writes first in its
		// record and passes to GetTestOrderIdForRecord.
		if (APClient.NetworkingEnabled) {
			APClient client = APClient.getInstance ();
			entity = APClient.getInstance ().createSharedEntity (id, 9 ); 
			entity.setDesignedHandler (this); //receive events for shared entity
	
		} else {

		}
	}


	/// <summary>
	/// True only while APlayInitializer holds no instance. readFromStream sets that instance around
	/// the factory call that creates the handler, so during that call this returns false.
	/// </summary>
	public virtual bool RequiresInit ()
	{
		return APlayInitializer.GetInitializer () == null;
	}


	/// <summary>
	/// The order matters: the entity must be bound before loadingFinished, which dereferences it
	/// when networking is on. Reason 0 is passed here, against 2 in readFromStream. No events
	/// handler is attached, so incoming calls are only logged until
	/// GameworldCommunicationObjectHandler is assigned.
	/// </summary>
	public static __GameworldCommunicationObject Create ()
	{
		__GameworldCommunicationObject __entityInstance_ = new __GameworldCommunicationObject ();
		__entityInstance_.__InitGameworldCommunicationObject (0); //ServerSide generate new Id

		__entityInstance_.__spreadSubEntitySetup ();
		__entityInstance_.loadingFinished (0);
		return __entityInstance_;
	}




	/// <summary>
	/// Resets per-load state before a stream load; the loading flag is the only state this type
	/// keeps.
	/// </summary>
	internal virtual void __initGameworldCommunicationObjectValues ()
	{

		loadingFinished_ = false;
	}


	/// <summary>
	/// Reads a reference id, and 0 yields null. A nonzero id is looked up among the client's
	/// registered entities. If it is absent, a new object bound to that id is returned and the id
	/// is passed to addFailedReference. For example, for id 42 with nothing registered, the result
	/// is a fresh object bound to 42, and 42 is recorded on the reader.
	/// </summary>
	public static __GameworldCommunicationObject readReferenceFromStream (MessageReader reader_)
	{
		ulong referenceId_ = reader_.read_Reference ();
		//Handle special case of intern basic type null
		if (referenceId_ != 0) {
			__GameworldCommunicationObject reference = new __GameworldCommunicationObject (); 
			reference = __getReference (referenceId_);
			if (reference == null && referenceId_ != 0) {
				// Its a dynamic link, need to attach it
				Logger.LogDesigned (LogLevel.Debug, "Entity[GameworldCommunicationObject] is not yet introduced cross link? " + (referenceId_), "Client.Designed");
				reference = new __GameworldCommunicationObject ();
				// With networking off this binds nothing, so the returned object has no entity.
				reference.__InitGameworldCommunicationObject (referenceId_);
				// When receive done property fails
				reader_.addFailedReference (referenceId_);
			}
			return reference;
		} else {
			APClient client = APClient.getInstance ();
			return null;
		}
	}


	/// <summary>
	/// The cast throws InvalidCastException if the events object registered for this id is of
	/// another type. A null result passes through the cast, and callers treat it as not yet known.
	/// </summary>
	public static __GameworldCommunicationObject __getReference (ulong id)
	{
		
		__GameworldCommunicationObject gameworldcommunicationobject = (__GameworldCommunicationObject)APClient.getInstance ().getSharedEntityEvents (id);
		return gameworldcommunicationobject;
	}




	/// <summary>
	/// With networking on, reason is forwarded to the entity. The values used here are 0 from
	/// Create and 2 from readFromStream.
	/// </summary>
	public virtual void loadingFinished (byte reason) { 
		loadingFinished_ = true;
		// Needs a non-null entity, so with networking off the entity is not notified.
		if (APClient.NetworkingEnabled)
			entity.LoadingFinished (reason);

	}
	#region SubEntities

	#endregion

	#region ReferenceHandling 

	/// <summary>
	/// Writes 0 for an unbound object, the same value readReferenceFromStream decodes as null, so
	/// an object without an entity reads back as null.
	/// </summary>
	public virtual void writeReferenceToStream (MessageWriter writer_)
	{
		if (entity != null)
			writer_.write_Reference (entity.getId ());
		else
			writer_.write_Reference (0);
	}


	/// <summary>
	/// This throws when no entity has been set.
	/// </summary>
	public virtual ulong getReferenceId () { return entity.getId (); }


	#endregion


	/// <summary>
	/// Registers this object with the entity again; readFromStream calls this before installing the
	/// handler. There are no sub-entities, so nothing else is linked.
	/// </summary>
	internal virtual void  __activateHandler ()
	{
		entity.setDesignedHandler (this);
		#region Link All SubEntities to Handler

		#endregion
	}


	/// <summary>
	/// Returns an empty writer, as getReferenceState does, because writeToStream has no fields to
	/// emit.
	/// </summary>
	public virtual MessageWriter getFullDataState ()
	{

		MessageWriter messageWriter = new MessageWriter ();
		return messageWriter;

	}



	public virtual string getPKValue ()
	{
		return "";
	}


	/// <summary>
	/// Delegates to writeToStream, which writes nothing, so the returned writer is empty too.
	/// </summary>
	public virtual MessageWriter getDataState ()
	{
		MessageWriter messageWriter = new MessageWriter ();
		writeToStream (messageWriter);
		return messageWriter;
	}


	public virtual MessageWriter getReferenceState ()
	{
		MessageWriter messageWriter = new MessageWriter ();
		#region Reference State Fields


		#endregion
		return messageWriter;
	}

	#region Events

	/// <summary>
	/// Ignored: no per-round work is done for this object.
	/// </summary>
	public virtual void  onRoundMove (int round) {


	}

	/// <summary>
	/// Ignored, because this type has no active fields.
	/// </summary>
	public virtual void  onActiveFieldSet (int fieldId, MessageWriter data, bool intern) {

	}
	#endregion



	/// <summary>
	/// Binds an existing entity instead of creating one and registers this object with it. entity_
	/// must be non-null, because it is dereferenced at once.
	/// </summary>
	internal virtual void __setEntity (SharedEntity entity_)
	{
		entity = entity_;
		entity.setDesignedHandler (this);
		
	}


	public virtual SharedEntity __getEntity () { return entity; }

	//region ACTIVE OBJECT CALLS

	public virtual void SendTurnTime (ulong playerId__, float timeLeft__)
	{
		
		// Recording is checked separately from networking. The record holds 9, a flag byte, the
		// entity's order id, the field number 12 and then both arguments, in that order.
		if (APClient.RecordingEnabled) {
			MessageWriter _recEncoder = new MessageWriter ();
			_recEncoder.write_uint16 (9);
			if (this != null) {				
				_recEncoder.write_uint8 (1); //Write to callField
				_recEncoder.write_int32 (entity.GetTestOrderIdForRecord (9, false));
			} else {
				_recEncoder.write_uint8 (0); //Write to callField
			}
			// 12 is the field number that onCallField decodes as SendTurnTime, and the arguments
			// follow in the order it reads them: uint64, then float32.
			_recEncoder.write_uint16 (12);			
			_recEncoder.write_uint64 (playerId__);
			_recEncoder.write_float32 (timeLeft__);
			APClient.getInstance ().RecordEvent (_recEncoder);
		}



		// The payload carries only the arguments, and the field number goes to callField
		// separately. With networking off the call is dropped.
		if (APClient.NetworkingEnabled) {
			MessageWriter encoder = new MessageWriter ();
			encoder.write_uint64 (playerId__);
			encoder.write_float32 (timeLeft__);
			entity.callField (12, encoder);			
		} else {
		}
	}
	//endregion

	public virtual bool isOwned ()
	{

		// Without networking nothing is owned, so the result is false.
		if (APClient.NetworkingEnabled) {
			return entity.isOwned ();
		} else {
			return false;
		}
	}


	#region subscribeAndUnsubscribe
	/// <summary>
	/// Like unSubscribe and isSubscribed, this forwards straight to entity and needs it bound.
	/// </summary>
	public virtual void Subscribe ()
	{
		entity.subscribe ();
	}

	public virtual void unSubscribe ()
	{
		entity.unSubscribe ();
	}

	public virtual void isSubscribed ()
	{
		entity.isSubscribed ();
	}

	#endregion

	#region SPREAD SUB ENTITY SETUP

	/// <summary>
	/// There are no sub-entities, so nothing is set up. Create still calls this between binding and
	/// loadingFinished.
	/// </summary>
	public virtual void __spreadSubEntitySetup () { }
	
	#endregion
	#region EventHandling 

	/// <summary>
	/// Each case reads its arguments in wire order before checking isEventFullyReceived, so the
	/// reader is consumed even when the event is not dispatched. Field numbers above 12 match no
	/// case and are neither read nor logged.
	/// </summary>
	public virtual void onCallField(ushort field, MessageReader reader_) {

		switch (field) {
		case 0:
			Logger.LogDesigned(LogLevel.Debug, "Receive Stop", "Client.Designed");
			// Stop carries no arguments, so nothing is read before the check.
			if (reader_.isEventFullyReceived ()) {
				if (GameworldCommunicationObjectHandler != null) {
					GameworldCommunicationObjectHandler.onInternStop ();
				} else {
					if (APClient.DebugMessagesEnabled) {
						Logger.LogDesigned(LogLevel.Warn, "Handler not set GameworldCommunicationObject.onInternStop", "Client.Designed");
					}
				}
			}
			Logger.LogDesigned(LogLevel.Debug, "Receive done_ Stop", "Client.Designed");
			break;
		case 1:
			Logger.LogDesigned(LogLevel.Debug, "Receive FollowPath", "Client.Designed");
			int agentId__ = 0;
			int targetX__ = 0;
			int targetY__ = 0;
			// The sender must write agentId, targetX and targetY in this order, each as int32.
			agentId__  = reader_.read_int32 ();targetX__  = reader_.read_int32 ();targetY__  = reader_.read_int32 ();
			if (reader_.isEventFullyReceived ()) {
				if (GameworldCommunicationObjectHandler != null) {
					GameworldCommunicationObjectHandler.onInternFollowPath (agentId__, targetX__, targetY__);
				} else {
					if (APClient.DebugMessagesEnabled) {
						Logger.LogDesigned(LogLevel.Warn, "Handler not set GameworldCommunicationObject.onInternFollowPath", "Client.Designed");
					}
				}
			}
			Logger.LogDesigned(LogLevel.Debug, "Receive done_ FollowPath", "Client.Designed");
			break;
		case 2:
			Logger.LogDesigned(LogLevel.Debug, "Receive ActivateAgentTargetedActiveSkill", "Client.Designed");
			int agentId___ = 0;
			int targetId__ = 0;
			int skillIndex__ = 0;
			__SeedPackage seeds__ = new __SeedPackage ();
			agentId___  = reader_.read_int32 ();targetId__  = reader_.read_int32 ();skillIndex__  = reader_.read_int32 ();
			uint seeds__seed1__ = 0;
			uint seeds__seed2__ = 0;
			uint seeds__seed3__ = 0;
			uint seeds__seed4__ = 0;
			seeds__seed1__  = reader_.read_uint32 ();
			seeds__seed2__  = reader_.read_uint32 ();
			seeds__seed3__  = reader_.read_uint32 ();
			seeds__seed4__  = reader_.read_uint32 ();
			// The four uint32 seeds come after the three int32 arguments. With four bytes per
			// value, this case reads 3 × 4 + 4 × 4 = 28 bytes.
			seeds__ = new __SeedPackage (seeds__seed1__,seeds__seed2__,seeds__seed3__,seeds__seed4__);
			if (reader_.isEventFullyReceived ()) {
				if (GameworldCommunicationObjectHandler != null) {
					GameworldCommunicationObjectHandler.onInternActivateAgentTargetedActiveSkill (agentId___, targetId__, skillIndex__, seeds__);
				} else {
					if (APClient.DebugMessagesEnabled) {
						Logger.LogDesigned(LogLevel.Warn, "Handler not set GameworldCommunicationObject.onInternActivateAgentTargetedActiveSkill", "Client.Designed");
					}
				}
			}
			Logger.LogDesigned(LogLevel.Debug, "Receive done_ ActivateAgentTargetedActiveSkill", "Client.Designed");
			break;
		case 3:
			Logger.LogDesigned(LogLevel.Debug, "Receive ActivatePositionTargetedActiveSkill", "Client.Designed");
			int agentId____ = 0;
			int targetX___ = 0;
			int targetY___ = 0;
			int skillIndex___ = 0;
			__SeedPackage seeds___ = new __SeedPackage ();
			// Same layout as case 2, with targetX and targetY in place of targetId: four int32
			// values, then the seeds.
			agentId____  = reader_.read_int32 ();targetX___  = reader_.read_int32 ();targetY___  = reader_.read_int32 ();skillIndex___  = reader_.read_int32 ();
			uint seeds___seed1__ = 0;
			uint seeds___seed2__ = 0;
			uint seeds___seed3__ = 0;
			uint seeds___seed4__ = 0;
			seeds___seed1__  = reader_.read_uint32 ();
			seeds___seed2__  = reader_.read_uint32 ();
			seeds___seed3__  = reader_.read_uint32 ();
			seeds___seed4__  = reader_.read_uint32 ();
			seeds___ = new __SeedPackage (seeds___seed1__,seeds___seed2__,seeds___seed3__,seeds___seed4__);
			if (reader_.isEventFullyReceived ()) {
				if (GameworldCommunicationObjectHandler != null) {
					GameworldCommunicationObjectHandler.onInternActivatePositionTargetedActiveSkill (agentId____, targetX___, targetY___, skillIndex___, seeds___);
				} else {
					if (APClient.DebugMessagesEnabled) {
						Logger.LogDesigned(LogLevel.Warn, "Handler not set GameworldCommunicationObject.onInternActivatePositionTargetedActiveSkill", "Client.Designed");
					}
				}
			}
			Logger.LogDesigned(LogLevel.Debug, "Receive done_ ActivatePositionTargetedActiveSkill", "Client.Designed");
			break;
		case 4:
			Logger.LogDesigned(LogLevel.Debug, "Receive ActivateAreaActiveSkill", "Client.Designed");
			int agentId_____ = 0;
			int targetX____ = 0;
			int targetY____ = 0;
			int skillIndex____ = 0;
			__SeedPackage seeds____ = new __SeedPackage ();
			// Same wire layout as case 3; only the handler method differs.
			agentId_____  = reader_.read_int32 ();targetX____  = reader_.read_int32 ();targetY____  = reader_.read_int32 ();skillIndex____  = reader_.read_int32 ();
			uint seeds____seed1__ = 0;
			uint seeds____seed2__ = 0;
			uint seeds____seed3__ = 0;
			uint seeds____seed4__ = 0;
			seeds____seed1__  = reader_.read_uint32 ();
			seeds____seed2__  = reader_.read_uint32 ();
			seeds____seed3__  = reader_.read_uint32 ();
			seeds____seed4__  = reader_.read_uint32 ();
			seeds____ = new __SeedPackage (seeds____seed1__,seeds____seed2__,seeds____seed3__,seeds____seed4__);
			if (reader_.isEventFullyReceived ()) {
				if (GameworldCommunicationObjectHandler != null) {
					GameworldCommunicationObjectHandler.onInternActivateAreaActiveSkill (agentId_____, targetX____, targetY____, skillIndex____, seeds____);
				} else {
					if (APClient.DebugMessagesEnabled) {
						Logger.LogDesigned(LogLevel.Warn, "Handler not set GameworldCommunicationObject.onInternActivateAreaActiveSkill", "Client.Designed");
					}
				}
			}
			Logger.LogDesigned(LogLevel.Debug, "Receive done_ ActivateAreaActiveSkill", "Client.Designed");
			break;
		case 5:
			Logger.LogDesigned(LogLevel.Debug, "Receive SpawnAgent", "Client.Designed");
			ulong playerId__ = 0;
			int x__ = 0;
			int y__ = 0;
			int unitId__ = 0;
			ulong order__ = 0;
			// The widths are mixed: playerId is uint64, x, y and unitId are int32, and order is
			// uint64, which totals 8 + 12 + 8 = 28 bytes.
			playerId__  = reader_.read_uint64 ();x__  = reader_.read_int32 ();y__  = reader_.read_int32 ();unitId__  = reader_.read_int32 ();order__  = reader_.read_uint64 ();
			if (reader_.isEventFullyReceived ()) {
				if (GameworldCommunicationObjectHandler != null) {
					GameworldCommunicationObjectHandler.onInternSpawnAgent (playerId__, x__, y__, unitId__, order__);
				} else {
					if (APClient.DebugMessagesEnabled) {
						Logger.LogDesigned(LogLevel.Warn, "Handler not set GameworldCommunicationObject.onInternSpawnAgent", "Client.Designed");
					}
				}
			}
			Logger.LogDesigned(LogLevel.Debug, "Receive done_ SpawnAgent", "Client.Designed");
			break;
		case 6:
			Logger.LogDesigned(LogLevel.Debug, "Receive LeaveMission", "Client.Designed");
			ulong playerId___ = 0;
			playerId___  = reader_.read_uint64 ();
			if (reader_.isEventFullyReceived ()) {
				if (GameworldCommunicationObjectHandler != null) {
					GameworldCommunicationObjectHandler.onInternLeaveMission (playerId___);
				} else {
					if (APClient.DebugMessagesEnabled) {
						Logger.LogDesigned(LogLevel.Warn, "Handler not set GameworldCommunicationObject.onInternLeaveMission", "Client.Designed");
					}
				}
			}
			Logger.LogDesigned(LogLevel.Debug, "Receive done_ LeaveMission", "Client.Designed");
			break;
		case 7:
			Logger.LogDesigned(LogLevel.Debug, "Receive SurrenderMission", "Client.Designed");
			ulong playerId____ = 0;
			playerId____  = reader_.read_uint64 ();
			if (reader_.isEventFullyReceived ()) {
				if (GameworldCommunicationObjectHandler != null) {
					GameworldCommunicationObjectHandler.onInternSurrenderMission (playerId____);
				} else {
					if (APClient.DebugMessagesEnabled) {
						Logger.LogDesigned(LogLevel.Warn, "Handler not set GameworldCommunicationObject.onInternSurrenderMission", "Client.Designed");
					}
				}
			}
			Logger.LogDesigned(LogLevel.Debug, "Receive done_ SurrenderMission", "Client.Designed");
			break;
		case 8:
			Logger.LogDesigned(LogLevel.Debug, "Receive SkipTutorialMission", "Client.Designed");
			ulong playerId_____ = 0;
			playerId_____  = reader_.read_uint64 ();
			if (reader_.isEventFullyReceived ()) {
				if (GameworldCommunicationObjectHandler != null) {
					GameworldCommunicationObjectHandler.onInternSkipTutorialMission (playerId_____);
				} else {
					if (APClient.DebugMessagesEnabled) {
						Logger.LogDesigned(LogLevel.Warn, "Handler not set GameworldCommunicationObject.onInternSkipTutorialMission", "Client.Designed");
					}
				}
			}
			Logger.LogDesigned(LogLevel.Debug, "Receive done_ SkipTutorialMission", "Client.Designed");
			break;
		case 9:
			Logger.LogDesigned(LogLevel.Debug, "Receive EndTurn", "Client.Designed");
			bool forced__ = false;
			ulong playerId______ = 0;
			// The boolean is read before the player id, so a sender must write forced first.
			forced__  = reader_.read_boolean ();
			playerId______  = reader_.read_uint64 ();
			if (reader_.isEventFullyReceived ()) {
				if (GameworldCommunicationObjectHandler != null) {
					GameworldCommunicationObjectHandler.onInternEndTurn (forced__, playerId______);
				} else {
					if (APClient.DebugMessagesEnabled) {
						Logger.LogDesigned(LogLevel.Warn, "Handler not set GameworldCommunicationObject.onInternEndTurn", "Client.Designed");
					}
				}
			}
			Logger.LogDesigned(LogLevel.Debug, "Receive done_ EndTurn", "Client.Designed");
			break;
		case 10:
			Logger.LogDesigned(LogLevel.Debug, "Receive PlayerTryingToReconnect", "Client.Designed");
			ulong playerId_______ = 0;
			playerId_______  = reader_.read_uint64 ();
			if (reader_.isEventFullyReceived ()) {
				if (GameworldCommunicationObjectHandler != null) {
					GameworldCommunicationObjectHandler.onInternPlayerTryingToReconnect (playerId_______);
				} else {
					if (APClient.DebugMessagesEnabled) {
						Logger.LogDesigned(LogLevel.Warn, "Handler not set GameworldCommunicationObject.onInternPlayerTryingToReconnect", "Client.Designed");
					}
				}
			}
			Logger.LogDesigned(LogLevel.Debug, "Receive done_ PlayerTryingToReconnect", "Client.Designed");
			break;
		case 11:
			Logger.LogDesigned(LogLevel.Debug, "Receive PlayerReconnected", "Client.Designed");
			ulong playerId________ = 0;
			playerId________  = reader_.read_uint64 ();
			if (reader_.isEventFullyReceived ()) {
				if (GameworldCommunicationObjectHandler != null) {
					GameworldCommunicationObjectHandler.onInternPlayerReconnected (playerId________);
				} else {
					if (APClient.DebugMessagesEnabled) {
						Logger.LogDesigned(LogLevel.Warn, "Handler not set GameworldCommunicationObject.onInternPlayerReconnected", "Client.Designed");
					}
				}
			}
			Logger.LogDesigned(LogLevel.Debug, "Receive done_ PlayerReconnected", "Client.Designed");
			break;
		case 12:
			Logger.LogDesigned(LogLevel.Debug, "Receive SendTurnTime", "Client.Designed");
			ulong playerId_________ = 0;
			float timeLeft__ = 0;
			// Decodes the layout that SendTurnTime encodes: a uint64 player id, then a float32
			// time.
			playerId_________  = reader_.read_uint64 ();timeLeft__  = reader_.read_float32 ();
			if (reader_.isEventFullyReceived ()) {
				if (GameworldCommunicationObjectHandler != null) {
					GameworldCommunicationObjectHandler.onInternSendTurnTime (playerId_________, timeLeft__);
				} else {
					if (APClient.DebugMessagesEnabled) {
						Logger.LogDesigned(LogLevel.Warn, "Handler not set GameworldCommunicationObject.onInternSendTurnTime", "Client.Designed");
					}
				}
			}
			Logger.LogDesigned(LogLevel.Debug, "Receive done_ SendTurnTime", "Client.Designed");
			break;
		}

	}
			
	/// <summary>
	/// Returns the same object as the GameworldCommunicationObjectHandler getter.
	/// </summary>
	public virtual __IGameworldCommunicationObjectAPEvents __GetExternGameworldCommunicationObject ()
	{
		return handler_;
	}

	#endregion


	/// <summary>
	/// Reuses the object already registered for id, or creates and binds a new one. The loading
	/// flag is always reset, but the handler step runs only when no handler is set. In that step
	/// the entity is linked again, this object is published through APlayInitializer so
	/// RequiresInit reads false while the factory builds the events handler, the initializer is
	/// cleared, and loading finishes with reason 2.
	/// </summary>
	public static __GameworldCommunicationObject readFromStream (ulong id, MessageReader reader_)
	{
		APClient client_ = APClient.getInstance ();
		__GameworldCommunicationObject gameworldcommunicationobject = __getReference (id);
		if (gameworldcommunicationobject == null) {
			gameworldcommunicationobject = new __GameworldCommunicationObject ();
			gameworldcommunicationobject.__InitGameworldCommunicationObject (id);
		}

		gameworldcommunicationobject.__initGameworldCommunicationObjectValues ();
		if (gameworldcommunicationobject.GameworldCommunicationObjectHandler == null) {
			gameworldcommunicationobject.__activateHandler ();
			APlayInitializer.SetInitializer (gameworldcommunicationobject);


			gameworldcommunicationobject.GameworldCommunicationObjectHandler = DesignedClient.__getInstance ().Factory.CreateGameworldCommunicationObjectEvents ();
			// Cleared right after the factory call. If the factory throws, this line is skipped
			// and the initializer stays set.
			APlayInitializer.SetInitializer (null);
			gameworldcommunicationobject.loadingFinished (2);
		}



		return gameworldcommunicationobject;
	}


	/// <summary>
	/// Writes nothing. getDataState calls it, so any fields written here would also appear in that
	/// state.
	/// </summary>
	public virtual void writeToStream (MessageWriter writer_)
	{
	}
}
}
