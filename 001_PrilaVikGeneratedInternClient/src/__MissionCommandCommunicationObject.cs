/*
 * Client-side proxy for one networked shared entity that carries mission commands such as pathing,
 * skill activation, spawning and ending a turn. Each command method can write a record message
 * when recording is enabled and, when networking is enabled, serializes the caller's connection
 * reference and its arguments and sends them through entity.callField under a fixed field number
 * from 0 to 9. onCallField reads incoming payloads for those same numbers in the same order they
 * are written. Instances come from Create, readFromStream or readReferenceFromStream; the last two
 * first ask the client for an existing object with the id before building a new one. The entity,
 * handler_ and loadingFinished_ fields hold the shared state, and entity stays null while
 * networking is off.
 */
namespace PrilaVik.Generated.Intern.Client
{
	/// <summary>
	/// Implements the generated command interface plus the entity-event, initializer and
	/// complex-type-owner interfaces, so the same object acts as the caller-facing API and as the
	/// handler that the shared entity calls back into.
	/// </summary>
	public class __MissionCommandCommunicationObject : PrilaVik.Generated.Intern.Client.__IMissionCommandCommunicationObjectAPImpl, APInitOb, JalroRix.Designed.ISharedEntityEvents, TormeTo.Designed.IActiveComplexTypeOwner {
		/// <summary>
		/// Events object produced by the factory in readFromStream; readFromStream treats a null
		/// value here as "not yet activated", and the finalizer clears it.
		/// </summary>
		private PrilaVik.Generated.Intern.Client.__IMissionCommandCommunicationObjectAPEvents handler_;
		/// <summary>
		/// Bound shared entity, set by __InitMissionCommandCommunicationObject or __setEntity. It
		/// stays null when networking is disabled, so any member that dereferences it without a
		/// null check needs networking on and an id already bound.
		/// </summary>
		internal JalroRix.Entities.SharedEntity entity;
		/// <summary>
		/// Local id, assigned only when networking is disabled; APlayEntityId returns it in that
		/// mode instead of an entity id.
		/// </summary>
		internal System.UInt64 entityIdForTest;
		/// <summary>
		/// Reset to false by __initMissionCommandCommunicationObjectValues and set to true by
		/// loadingFinished.
		/// </summary>
		private System.Boolean loadingFinished_;
		/// <summary>
		/// With networking on, no id is taken here because the id comes from the entity bound
		/// later; with networking off, a fresh test id is drawn so each offline instance still has
		/// a distinct APlayEntityId.
		/// </summary>
		public __MissionCommandCommunicationObject() {
			if (JalroRix.APClient.NetworkingEnabled) {}
			else {
				entityIdForTest = TormeTo.Test.GetNextIdForTest();
			}
		}
		/// <summary>
		/// Finalizer: runs when the garbage collector reclaims the object. It drops the handler
		/// and, when networking is on and an entity is bound, logs the entity id and destroys the
		/// entity, then clears the field so the entity is not touched again.
		/// </summary>
		~__MissionCommandCommunicationObject() {
			handler_ = null;
			if (JalroRix.APClient.NetworkingEnabled) {
				if (entity != null) {
					TormeTo.Logging.Logger.LogDesigned(1, "deleting MissionCommandCommunicationObject " + entity.getId(), "Client.Designed");
					entity.Destroy();
					entity = null;
				}
			}
		}
		/// <summary>
		/// Picks the id source by networking mode: the bound entity's id when networking is on,
		/// otherwise entityIdForTest from the constructor.
		/// </summary>
		public virtual System.UInt64 APlayEntityId {
			get {
				if (JalroRix.APClient.NetworkingEnabled) {
					return entity.getId();
				}
				else {
					return entityIdForTest;
				}
			}
		}
		/// <summary>
		/// readFromStream checks this property for null to decide whether to activate the instance
		/// and build its events object through the factory.
		/// </summary>
		public virtual PrilaVik.Generated.Intern.Client.__IMissionCommandCommunicationObjectAPEvents MissionCommandCommunicationObjectHandler {
			get {
				return handler_;
			}
			set {
				handler_ = value;
				if (JalroRix.APClient.NetworkingEnabled) {}
			}
		}
		/// <summary>
		/// Binds a new shared entity for the given id, created with the value 13, which is the same
		/// value written first in every record message and passed to GetTestOrderIdForRecord.
		/// Create passes 0, and readReferenceFromStream and readFromStream pass the id read from
		/// the stream. With networking off nothing is bound and entity stays null.
		/// </summary>
		public void __InitMissionCommandCommunicationObject(System.UInt64 id) {
			if (JalroRix.APClient.NetworkingEnabled) {
				JalroRix.APClient lAPClientInstance = JalroRix.APClient.getInstance();
				entity = JalroRix.APClient.getInstance().createSharedEntity(id, 13);
				// Registers this object as the entity's designed handler so that field calls
				// arriving for the entity are delivered to onCallField.
				entity.setDesignedHandler(this);
			}
		}
		/// <summary>
		/// Returns true whenever no initializer is set. readFromStream sets this instance as the
		/// initializer only around the factory call, so during that call this returns false and
		/// afterwards true again.
		/// </summary>
		public virtual System.Boolean RequiresInit() {
			return TormeTo.APlayInitializer.GetInitializer() == null;
		}
		/// <summary>
		/// Builds a locally created instance in a fixed order: construct, bind an entity for id 0,
		/// run the (empty) sub-entity setup, then mark loading finished with reason 0. The handler
		/// is not set here, unlike readFromStream.
		/// </summary>
		public static PrilaVik.Generated.Intern.Client.__MissionCommandCommunicationObject Create() {
			PrilaVik.Generated.Intern.Client.__MissionCommandCommunicationObject lInstance = new PrilaVik.Generated.Intern.Client.__MissionCommandCommunicationObject();
			lInstance.__InitMissionCommandCommunicationObject(0);
			lInstance.__spreadSubEntitySetup();
			lInstance.loadingFinished(0);
			return lInstance;
		}
		/// <summary>
		/// Resets the loaded flag; readFromStream calls it on every read, both for new and for
		/// existing instances.
		/// </summary>
		internal virtual void __initMissionCommandCommunicationObjectValues() {
			loadingFinished_ = false;
		}
		/// <summary>
		/// Resolves a reference id read from the stream. Id 0 means "no object" and yields null,
		/// which matches writeReferenceToStream writing 0 when no entity is bound.
		/// </summary>
		public static PrilaVik.Generated.Intern.Client.__MissionCommandCommunicationObject readReferenceFromStream(TormeTo.Protocol.MessageReader reader_) {
			System.UInt64 id_ = reader_.read_Reference();
			if (id_ != 0) {
				PrilaVik.Generated.Intern.Client.__MissionCommandCommunicationObject lResult = new PrilaVik.Generated.Intern.Client.__MissionCommandCommunicationObject();
				// Looks up an existing object for the id; the instance constructed on the line
				// above is replaced by this result.
				lResult = __getReference(id_);
				// Unknown non-zero id: for example, id 42 that the client has no object for is
				// logged, a placeholder instance bound to a new entity for 42 is returned, and 42
				// is recorded on the reader as a failed reference.
				if (lResult == null && id_ != 0) {
					TormeTo.Logging.Logger.LogDesigned(1, "Entity[MissionCommandCommunicationObject] is not yet introduced cross link? " + id_, "Client.Designed");
					lResult = new PrilaVik.Generated.Intern.Client.__MissionCommandCommunicationObject();
					lResult.__InitMissionCommandCommunicationObject(id_);
					reader_.addFailedReference(id_);
				}
				return lResult;
			}
			JalroRix.APClient lClient = JalroRix.APClient.getInstance();
			return null;
		}
		/// <summary>
		/// Asks the client for the event object registered under the id and casts it to this type.
		/// A missing id gives null; an object of another type makes the explicit cast throw
		/// InvalidCastException.
		/// </summary>
		public static PrilaVik.Generated.Intern.Client.__MissionCommandCommunicationObject __getReference(System.UInt64 id) {
			PrilaVik.Generated.Intern.Client.__MissionCommandCommunicationObject lResult = (PrilaVik.Generated.Intern.Client.__MissionCommandCommunicationObject)JalroRix.APClient.getInstance().getSharedEntityEvents(id);
			return lResult;
		}
		/// <summary>
		/// This marks the object loaded and forwards the reason to the entity. The reason is
		/// forwarded only when an entity is bound, which is the case when networking is on.
		/// </summary>
		public virtual void loadingFinished(System.Byte reason) {
			loadingFinished_ = true;
			if (entity != null) {
				entity.LoadingFinished(reason);
			}
		}
		/// <summary>
		/// Writes the bound entity's id, or 0 when there is no entity; readReferenceFromStream on
		/// the reading side turns that 0 back into null.
		/// </summary>
		public virtual void writeReferenceToStream(TormeTo.Protocol.MessageWriter writer_) {
			if (entity != null) {
				writer_.write_Reference(entity.getId());
			}
			else {
				writer_.write_Reference(0);
			}
		}
		/// <summary>
		/// Unlike writeReferenceToStream there is no 0 fallback here, so this needs an entity to be
		/// bound.
		/// </summary>
		public virtual System.UInt64 getReferenceId() {
			return entity.getId();
		}
		/// <summary>
		/// Re-registers this object as the entity's designed handler; readFromStream calls it
		/// before creating the events object.
		/// </summary>
		internal virtual void __activateHandler() {
			entity.setDesignedHandler(this);
		}
		/// <summary>
		/// Returns a new writer with nothing written to it.
		/// </summary>
		public virtual TormeTo.Protocol.MessageWriter getFullDataState() {
			TormeTo.Protocol.MessageWriter lWriter = new TormeTo.Protocol.MessageWriter();
			return lWriter;
		}
		public virtual System.String getPKValue() {
			return "";
		}
		/// <summary>
		/// Goes through writeToStream, which writes nothing, so the returned writer is empty as
		/// well.
		/// </summary>
		public virtual TormeTo.Protocol.MessageWriter getDataState() {
			TormeTo.Protocol.MessageWriter lWriter = new TormeTo.Protocol.MessageWriter();
			this.writeToStream(lWriter);
			return lWriter;
		}
		/// <summary>
		/// Returns a new writer with nothing written to it.
		/// </summary>
		public virtual TormeTo.Protocol.MessageWriter getReferenceState() {
			TormeTo.Protocol.MessageWriter lWriter = new TormeTo.Protocol.MessageWriter();
			return lWriter;
		}
		/// <summary>
		/// No-op callbacks from the complex-type-owner contract; this type reacts to neither round
		/// moves nor active field sets.
		/// </summary>
		public virtual void onRoundMove(System.Int32 round) {}
		public virtual void onActiveFieldSet(System.Int32 fieldId, TormeTo.Protocol.MessageWriter data, System.Boolean intern) {}
		/// <summary>
		/// Alternative to __InitMissionCommandCommunicationObject for an entity created elsewhere:
		/// stores it and registers this object as its handler. Any previously bound entity is only
		/// dropped from the field, not destroyed here.
		/// </summary>
		internal virtual void __setEntity(JalroRix.Entities.SharedEntity entity_) {
			entity = entity_;
			entity.setDesignedHandler(this);
		}
		public virtual JalroRix.Entities.SharedEntity __getEntity() {
			return entity;
		}
		/// <summary>
		/// Command with field number 0 and no arguments besides the connection. When recording, it
		/// writes a record message; when networking, it sends the connection reference through the
		/// entity. Either, both or neither path runs depending on the two flags.
		/// </summary>
		public virtual void MissionReady(PrilaVik.Generated.Intern.Client.__IGameClientConnectionAPEvents gameClient__) {
			if (JalroRix.APClient.RecordingEnabled) {
				TormeTo.Protocol.MessageWriter lRecordEventMsg_ = new TormeTo.Protocol.MessageWriter();
				// Record layout shared by all ten commands: uint16 13, a uint8 presence flag with
				// an int32 order id from the entity, a uint16 command index, a uint8 flag for
				// whether a connection object was given, then the command's own arguments.
				lRecordEventMsg_.write_uint16((System.UInt16)13);
				if (this != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
					// Reads from entity, so recording with no bound entity (networking off) would
					// dereference null here.
					lRecordEventMsg_.write_int32(entity.GetTestOrderIdForRecord(13, false));
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				// Command index 0, the same number this method passes to callField and that
				// onCallField handles in case 0.
				lRecordEventMsg_.write_uint16((System.UInt16)0);
				PrilaVik.Generated.Intern.Client.__GameClientConnection lgameClientObj_ = null;
				if (gameClient__ != null) {
					// The interface returns a general object that is explicitly cast; anything
					// other than a __GameClientConnection makes the cast throw
					// InvalidCastException.
					lgameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				// The record keeps only whether a connection was present, not its reference id;
				// the network payload below carries the reference itself.
				if (lgameClientObj_ != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				JalroRix.APClient.getInstance().RecordEvent(lRecordEventMsg_);
			}
			// Network path, independent of the recording branch; when both flags are set, the
			// record is written first and the call is sent afterwards.
			if (JalroRix.APClient.NetworkingEnabled) {
				TormeTo.Protocol.MessageWriter eventMsgBuilder_ = new TormeTo.Protocol.MessageWriter();
				PrilaVik.Generated.Intern.Client.__GameClientConnection gameClientObj_ = null;
				if (gameClient__ != null) {
					gameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (gameClientObj_ != null) {
					// Writes the connection's reference at the start of the payload, where
					// onCallField reads it back first.
					gameClientObj_.writeReferenceToStream(eventMsgBuilder_);
				}
				else {
					// Without a connection, a zero uint16 and a zero reference are written in its
					// place, so the payload still has a reference slot before any arguments.
					eventMsgBuilder_.write_uint16((System.UInt16)0);
					eventMsgBuilder_.write_Reference(0);
				}
				// Sends the payload to the entity under field 0, the number that selects case 0 in
				// onCallField on the receiving side.
				entity.callField(0, eventMsgBuilder_);
			}
		}
		/// <summary>
		/// Same layout as MissionReady with no extra arguments, but command index and field number
		/// 1.
		/// </summary>
		public virtual void LeaveMission(PrilaVik.Generated.Intern.Client.__IGameClientConnectionAPEvents gameClient__) {
			if (JalroRix.APClient.RecordingEnabled) {
				TormeTo.Protocol.MessageWriter lRecordEventMsg_ = new TormeTo.Protocol.MessageWriter();
				lRecordEventMsg_.write_uint16((System.UInt16)13);
				if (this != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
					lRecordEventMsg_.write_int32(entity.GetTestOrderIdForRecord(13, false));
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				lRecordEventMsg_.write_uint16((System.UInt16)1);
				PrilaVik.Generated.Intern.Client.__GameClientConnection lgameClientObj_ = null;
				if (gameClient__ != null) {
					lgameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (lgameClientObj_ != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				JalroRix.APClient.getInstance().RecordEvent(lRecordEventMsg_);
			}
			if (JalroRix.APClient.NetworkingEnabled) {
				TormeTo.Protocol.MessageWriter eventMsgBuilder_ = new TormeTo.Protocol.MessageWriter();
				PrilaVik.Generated.Intern.Client.__GameClientConnection gameClientObj_ = null;
				if (gameClient__ != null) {
					gameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (gameClientObj_ != null) {
					gameClientObj_.writeReferenceToStream(eventMsgBuilder_);
				}
				else {
					eventMsgBuilder_.write_uint16((System.UInt16)0);
					eventMsgBuilder_.write_Reference(0);
				}
				entity.callField(1, eventMsgBuilder_);
			}
		}
		/// <summary>
		/// Same layout as MissionReady, with command index and field number 2.
		/// </summary>
		public virtual void SurrenderMission(PrilaVik.Generated.Intern.Client.__IGameClientConnectionAPEvents gameClient__) {
			if (JalroRix.APClient.RecordingEnabled) {
				TormeTo.Protocol.MessageWriter lRecordEventMsg_ = new TormeTo.Protocol.MessageWriter();
				lRecordEventMsg_.write_uint16((System.UInt16)13);
				if (this != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
					lRecordEventMsg_.write_int32(entity.GetTestOrderIdForRecord(13, false));
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				lRecordEventMsg_.write_uint16((System.UInt16)2);
				PrilaVik.Generated.Intern.Client.__GameClientConnection lgameClientObj_ = null;
				if (gameClient__ != null) {
					lgameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (lgameClientObj_ != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				JalroRix.APClient.getInstance().RecordEvent(lRecordEventMsg_);
			}
			if (JalroRix.APClient.NetworkingEnabled) {
				TormeTo.Protocol.MessageWriter eventMsgBuilder_ = new TormeTo.Protocol.MessageWriter();
				PrilaVik.Generated.Intern.Client.__GameClientConnection gameClientObj_ = null;
				if (gameClient__ != null) {
					gameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (gameClientObj_ != null) {
					gameClientObj_.writeReferenceToStream(eventMsgBuilder_);
				}
				else {
					eventMsgBuilder_.write_uint16((System.UInt16)0);
					eventMsgBuilder_.write_Reference(0);
				}
				entity.callField(2, eventMsgBuilder_);
			}
		}
		/// <summary>
		/// Same layout as MissionReady, with command index and field number 3.
		/// </summary>
		public virtual void SkipTutorialMission(PrilaVik.Generated.Intern.Client.__IGameClientConnectionAPEvents gameClient__) {
			if (JalroRix.APClient.RecordingEnabled) {
				TormeTo.Protocol.MessageWriter lRecordEventMsg_ = new TormeTo.Protocol.MessageWriter();
				lRecordEventMsg_.write_uint16((System.UInt16)13);
				if (this != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
					lRecordEventMsg_.write_int32(entity.GetTestOrderIdForRecord(13, false));
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				lRecordEventMsg_.write_uint16((System.UInt16)3);
				PrilaVik.Generated.Intern.Client.__GameClientConnection lgameClientObj_ = null;
				if (gameClient__ != null) {
					lgameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (lgameClientObj_ != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				JalroRix.APClient.getInstance().RecordEvent(lRecordEventMsg_);
			}
			if (JalroRix.APClient.NetworkingEnabled) {
				TormeTo.Protocol.MessageWriter eventMsgBuilder_ = new TormeTo.Protocol.MessageWriter();
				PrilaVik.Generated.Intern.Client.__GameClientConnection gameClientObj_ = null;
				if (gameClient__ != null) {
					gameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (gameClientObj_ != null) {
					gameClientObj_.writeReferenceToStream(eventMsgBuilder_);
				}
				else {
					eventMsgBuilder_.write_uint16((System.UInt16)0);
					eventMsgBuilder_.write_Reference(0);
				}
				entity.callField(3, eventMsgBuilder_);
			}
		}
		/// <summary>
		/// Field 4. After the connection slot, four int32 values follow in this order: agent id,
		/// target X, target Y, turn time used. For example, agent 7 moving to (3, 5) after 1200
		/// time units sends 7, 3, 5, 1200, and onCallField case 4 reads them back in the same
		/// order.
		/// </summary>
		public virtual void FollowPath(PrilaVik.Generated.Intern.Client.__IGameClientConnectionAPEvents gameClient__, System.Int32 agentId__, System.Int32 targetPositionX__, System.Int32 targetPositionY__, System.Int32 turnTimeUsed__) {
			if (JalroRix.APClient.RecordingEnabled) {
				TormeTo.Protocol.MessageWriter lRecordEventMsg_ = new TormeTo.Protocol.MessageWriter();
				lRecordEventMsg_.write_uint16((System.UInt16)13);
				if (this != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
					lRecordEventMsg_.write_int32(entity.GetTestOrderIdForRecord(13, false));
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				lRecordEventMsg_.write_uint16((System.UInt16)4);
				PrilaVik.Generated.Intern.Client.__GameClientConnection lgameClientObj_ = null;
				if (gameClient__ != null) {
					lgameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (lgameClientObj_ != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				// Record arguments are written in the same order as the network payload below, so
				// both formats share the argument layout after their headers.
				lRecordEventMsg_.write_int32(agentId__);
				lRecordEventMsg_.write_int32(targetPositionX__);
				lRecordEventMsg_.write_int32(targetPositionY__);
				lRecordEventMsg_.write_int32(turnTimeUsed__);
				JalroRix.APClient.getInstance().RecordEvent(lRecordEventMsg_);
			}
			if (JalroRix.APClient.NetworkingEnabled) {
				TormeTo.Protocol.MessageWriter eventMsgBuilder_ = new TormeTo.Protocol.MessageWriter();
				PrilaVik.Generated.Intern.Client.__GameClientConnection gameClientObj_ = null;
				if (gameClient__ != null) {
					gameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (gameClientObj_ != null) {
					gameClientObj_.writeReferenceToStream(eventMsgBuilder_);
				}
				else {
					eventMsgBuilder_.write_uint16((System.UInt16)0);
					eventMsgBuilder_.write_Reference(0);
				}
				eventMsgBuilder_.write_int32(agentId__);
				eventMsgBuilder_.write_int32(targetPositionX__);
				eventMsgBuilder_.write_int32(targetPositionY__);
				eventMsgBuilder_.write_int32(turnTimeUsed__);
				entity.callField(4, eventMsgBuilder_);
			}
		}
		/// <summary>
		/// Field 5, four int32 values after the connection: skill id, acting agent id, target agent
		/// id, turn time used.
		/// </summary>
		public virtual void ActivateAgentTargetedActiveSkill(PrilaVik.Generated.Intern.Client.__IGameClientConnectionAPEvents gameClient__, System.Int32 skillId__, System.Int32 agentId__, System.Int32 targetAgentId__, System.Int32 turnTimeUsed__) {
			if (JalroRix.APClient.RecordingEnabled) {
				TormeTo.Protocol.MessageWriter lRecordEventMsg_ = new TormeTo.Protocol.MessageWriter();
				lRecordEventMsg_.write_uint16((System.UInt16)13);
				if (this != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
					lRecordEventMsg_.write_int32(entity.GetTestOrderIdForRecord(13, false));
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				lRecordEventMsg_.write_uint16((System.UInt16)5);
				PrilaVik.Generated.Intern.Client.__GameClientConnection lgameClientObj_ = null;
				if (gameClient__ != null) {
					lgameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (lgameClientObj_ != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				lRecordEventMsg_.write_int32(skillId__);
				lRecordEventMsg_.write_int32(agentId__);
				lRecordEventMsg_.write_int32(targetAgentId__);
				lRecordEventMsg_.write_int32(turnTimeUsed__);
				JalroRix.APClient.getInstance().RecordEvent(lRecordEventMsg_);
			}
			if (JalroRix.APClient.NetworkingEnabled) {
				TormeTo.Protocol.MessageWriter eventMsgBuilder_ = new TormeTo.Protocol.MessageWriter();
				PrilaVik.Generated.Intern.Client.__GameClientConnection gameClientObj_ = null;
				if (gameClient__ != null) {
					gameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (gameClientObj_ != null) {
					gameClientObj_.writeReferenceToStream(eventMsgBuilder_);
				}
				else {
					eventMsgBuilder_.write_uint16((System.UInt16)0);
					eventMsgBuilder_.write_Reference(0);
				}
				eventMsgBuilder_.write_int32(skillId__);
				eventMsgBuilder_.write_int32(agentId__);
				eventMsgBuilder_.write_int32(targetAgentId__);
				eventMsgBuilder_.write_int32(turnTimeUsed__);
				entity.callField(5, eventMsgBuilder_);
			}
		}
		/// <summary>
		/// Field 6, five int32 values after the connection: skill id, agent id, target X, target Y,
		/// turn time used.
		/// </summary>
		public virtual void ActivatePositionTargetedActiveSkill(PrilaVik.Generated.Intern.Client.__IGameClientConnectionAPEvents gameClient__, System.Int32 skillId__, System.Int32 agentId__, System.Int32 targetPositionX__, System.Int32 targetPositionY__, System.Int32 turnTimeUsed__) {
			if (JalroRix.APClient.RecordingEnabled) {
				TormeTo.Protocol.MessageWriter lRecordEventMsg_ = new TormeTo.Protocol.MessageWriter();
				lRecordEventMsg_.write_uint16((System.UInt16)13);
				if (this != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
					lRecordEventMsg_.write_int32(entity.GetTestOrderIdForRecord(13, false));
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				lRecordEventMsg_.write_uint16((System.UInt16)6);
				PrilaVik.Generated.Intern.Client.__GameClientConnection lgameClientObj_ = null;
				if (gameClient__ != null) {
					lgameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (lgameClientObj_ != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				lRecordEventMsg_.write_int32(skillId__);
				lRecordEventMsg_.write_int32(agentId__);
				lRecordEventMsg_.write_int32(targetPositionX__);
				lRecordEventMsg_.write_int32(targetPositionY__);
				lRecordEventMsg_.write_int32(turnTimeUsed__);
				JalroRix.APClient.getInstance().RecordEvent(lRecordEventMsg_);
			}
			if (JalroRix.APClient.NetworkingEnabled) {
				TormeTo.Protocol.MessageWriter eventMsgBuilder_ = new TormeTo.Protocol.MessageWriter();
				PrilaVik.Generated.Intern.Client.__GameClientConnection gameClientObj_ = null;
				if (gameClient__ != null) {
					gameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (gameClientObj_ != null) {
					gameClientObj_.writeReferenceToStream(eventMsgBuilder_);
				}
				else {
					eventMsgBuilder_.write_uint16((System.UInt16)0);
					eventMsgBuilder_.write_Reference(0);
				}
				eventMsgBuilder_.write_int32(skillId__);
				eventMsgBuilder_.write_int32(agentId__);
				eventMsgBuilder_.write_int32(targetPositionX__);
				eventMsgBuilder_.write_int32(targetPositionY__);
				eventMsgBuilder_.write_int32(turnTimeUsed__);
				entity.callField(6, eventMsgBuilder_);
			}
		}
		/// <summary>
		/// Field 7 with exactly the same payload shape as field 6; only the index written to the
		/// record and passed to callField tells the two commands apart.
		/// </summary>
		public virtual void ActivateAreaActiveSkill(PrilaVik.Generated.Intern.Client.__IGameClientConnectionAPEvents gameClient__, System.Int32 skillId__, System.Int32 agentId__, System.Int32 targetPositionX__, System.Int32 targetPositionY__, System.Int32 turnTimeUsed__) {
			if (JalroRix.APClient.RecordingEnabled) {
				TormeTo.Protocol.MessageWriter lRecordEventMsg_ = new TormeTo.Protocol.MessageWriter();
				lRecordEventMsg_.write_uint16((System.UInt16)13);
				if (this != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
					lRecordEventMsg_.write_int32(entity.GetTestOrderIdForRecord(13, false));
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				lRecordEventMsg_.write_uint16((System.UInt16)7);
				PrilaVik.Generated.Intern.Client.__GameClientConnection lgameClientObj_ = null;
				if (gameClient__ != null) {
					lgameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (lgameClientObj_ != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				lRecordEventMsg_.write_int32(skillId__);
				lRecordEventMsg_.write_int32(agentId__);
				lRecordEventMsg_.write_int32(targetPositionX__);
				lRecordEventMsg_.write_int32(targetPositionY__);
				lRecordEventMsg_.write_int32(turnTimeUsed__);
				JalroRix.APClient.getInstance().RecordEvent(lRecordEventMsg_);
			}
			if (JalroRix.APClient.NetworkingEnabled) {
				TormeTo.Protocol.MessageWriter eventMsgBuilder_ = new TormeTo.Protocol.MessageWriter();
				PrilaVik.Generated.Intern.Client.__GameClientConnection gameClientObj_ = null;
				if (gameClient__ != null) {
					gameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (gameClientObj_ != null) {
					gameClientObj_.writeReferenceToStream(eventMsgBuilder_);
				}
				else {
					eventMsgBuilder_.write_uint16((System.UInt16)0);
					eventMsgBuilder_.write_Reference(0);
				}
				eventMsgBuilder_.write_int32(skillId__);
				eventMsgBuilder_.write_int32(agentId__);
				eventMsgBuilder_.write_int32(targetPositionX__);
				eventMsgBuilder_.write_int32(targetPositionY__);
				eventMsgBuilder_.write_int32(turnTimeUsed__);
				entity.callField(7, eventMsgBuilder_);
			}
		}
		/// <summary>
		/// Field 8: four int32 values (template id, target X, target Y, turn time used) followed by
		/// a uint64 skin id, which is the only 64-bit argument among the commands and is read last
		/// with read_uint64.
		/// </summary>
		public virtual void SpawnAgent(PrilaVik.Generated.Intern.Client.__IGameClientConnectionAPEvents gameClient__, System.Int32 templateID__, System.Int32 targetPositionX__, System.Int32 targetPositionY__, System.Int32 turnTimeUsed__, System.UInt64 skinID__) {
			if (JalroRix.APClient.RecordingEnabled) {
				TormeTo.Protocol.MessageWriter lRecordEventMsg_ = new TormeTo.Protocol.MessageWriter();
				lRecordEventMsg_.write_uint16((System.UInt16)13);
				if (this != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
					lRecordEventMsg_.write_int32(entity.GetTestOrderIdForRecord(13, false));
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				lRecordEventMsg_.write_uint16((System.UInt16)8);
				PrilaVik.Generated.Intern.Client.__GameClientConnection lgameClientObj_ = null;
				if (gameClient__ != null) {
					lgameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (lgameClientObj_ != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				lRecordEventMsg_.write_int32(templateID__);
				lRecordEventMsg_.write_int32(targetPositionX__);
				lRecordEventMsg_.write_int32(targetPositionY__);
				lRecordEventMsg_.write_int32(turnTimeUsed__);
				lRecordEventMsg_.write_uint64(skinID__);
				JalroRix.APClient.getInstance().RecordEvent(lRecordEventMsg_);
			}
			if (JalroRix.APClient.NetworkingEnabled) {
				TormeTo.Protocol.MessageWriter eventMsgBuilder_ = new TormeTo.Protocol.MessageWriter();
				PrilaVik.Generated.Intern.Client.__GameClientConnection gameClientObj_ = null;
				if (gameClient__ != null) {
					gameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (gameClientObj_ != null) {
					gameClientObj_.writeReferenceToStream(eventMsgBuilder_);
				}
				else {
					eventMsgBuilder_.write_uint16((System.UInt16)0);
					eventMsgBuilder_.write_Reference(0);
				}
				eventMsgBuilder_.write_int32(templateID__);
				eventMsgBuilder_.write_int32(targetPositionX__);
				eventMsgBuilder_.write_int32(targetPositionY__);
				eventMsgBuilder_.write_int32(turnTimeUsed__);
				eventMsgBuilder_.write_uint64(skinID__);
				entity.callField(8, eventMsgBuilder_);
			}
		}
		/// <summary>
		/// Field 9: a boolean for whether the turn end was forced by the turn timer, then an int32
		/// turn time used; onCallField case 9 reads the boolean before the int32.
		/// </summary>
		public virtual void EndTurn(PrilaVik.Generated.Intern.Client.__IGameClientConnectionAPEvents gameClient__, System.Boolean forcedByTurnTimer__, System.Int32 turnTimeUsed__) {
			if (JalroRix.APClient.RecordingEnabled) {
				TormeTo.Protocol.MessageWriter lRecordEventMsg_ = new TormeTo.Protocol.MessageWriter();
				lRecordEventMsg_.write_uint16((System.UInt16)13);
				if (this != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
					lRecordEventMsg_.write_int32(entity.GetTestOrderIdForRecord(13, false));
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				lRecordEventMsg_.write_uint16((System.UInt16)9);
				PrilaVik.Generated.Intern.Client.__GameClientConnection lgameClientObj_ = null;
				if (gameClient__ != null) {
					lgameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (lgameClientObj_ != null) {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)1);
				}
				else {
					lRecordEventMsg_.write_uint8((System.Byte)(byte)0);
				}
				lRecordEventMsg_.write_boolean(forcedByTurnTimer__);
				lRecordEventMsg_.write_int32(turnTimeUsed__);
				JalroRix.APClient.getInstance().RecordEvent(lRecordEventMsg_);
			}
			if (JalroRix.APClient.NetworkingEnabled) {
				TormeTo.Protocol.MessageWriter eventMsgBuilder_ = new TormeTo.Protocol.MessageWriter();
				PrilaVik.Generated.Intern.Client.__GameClientConnection gameClientObj_ = null;
				if (gameClient__ != null) {
					gameClientObj_ = (PrilaVik.Generated.Intern.Client.__GameClientConnection)gameClient__.getGameClientConnectionObject();
				}
				if (gameClientObj_ != null) {
					gameClientObj_.writeReferenceToStream(eventMsgBuilder_);
				}
				else {
					eventMsgBuilder_.write_uint16((System.UInt16)0);
					eventMsgBuilder_.write_Reference(0);
				}
				eventMsgBuilder_.write_boolean(forcedByTurnTimer__);
				eventMsgBuilder_.write_int32(turnTimeUsed__);
				entity.callField(9, eventMsgBuilder_);
			}
		}
		/// <summary>
		/// With networking off, there is no entity and the object always reports itself as not
		/// owned.
		/// </summary>
		public virtual System.Boolean isOwned() {
			if (JalroRix.APClient.NetworkingEnabled) {
				return entity.isOwned();
			}
			else {
				return false;
			}
		}
		/// <summary>
		/// Subscription calls go straight to the entity and therefore need one to be bound.
		/// </summary>
		public virtual void Subscribe() {
			entity.subscribe();
		}
		public virtual void unSubscribe() {
			entity.unSubscribe();
		}
		public virtual void isSubscribed() {
			entity.isSubscribed();
		}
		/// <summary>
		/// Empty hook; Create calls it between binding the entity and marking loading finished.
		/// </summary>
		public virtual void __spreadSubEntitySetup() {}
		/// <summary>
		/// Dispatches an incoming call by field number, 0 to 9, matching the numbers the command
		/// methods send. Each case reads the connection reference first and then the arguments in
		/// the order they were written; a field number outside 0 to 9 matches no case and nothing
		/// is read from the stream.
		/// </summary>
		public virtual void onCallField(System.UInt16 field, TormeTo.Protocol.MessageReader reader_) {
			switch (field) {
				case 0:
				{
					TormeTo.Logging.Logger.LogDesigned(1, "Receive MissionReady", "Client.Designed");
					PrilaVik.Generated.Intern.Client.__GameClientConnection gameClient_ = new PrilaVik.Generated.Intern.Client.__GameClientConnection();
					// Resolves the connection through its own readReferenceFromStream, which
					// consumes the reference slot written by writeReferenceToStream or by the zero
					// placeholder on the sending side.
					gameClient_ = PrilaVik.Generated.Intern.Client.__GameClientConnection.readReferenceFromStream(reader_);
					TormeTo.Logging.Logger.LogDesigned(1, "Receive done_ MissionReady", "Client.Designed");
				}
				break;
				case 1:
				{
					TormeTo.Logging.Logger.LogDesigned(1, "Receive LeaveMission", "Client.Designed");
					PrilaVik.Generated.Intern.Client.__GameClientConnection gameClient_ = new PrilaVik.Generated.Intern.Client.__GameClientConnection();
					gameClient_ = PrilaVik.Generated.Intern.Client.__GameClientConnection.readReferenceFromStream(reader_);
					TormeTo.Logging.Logger.LogDesigned(1, "Receive done_ LeaveMission", "Client.Designed");
				}
				break;
				case 2:
				{
					TormeTo.Logging.Logger.LogDesigned(1, "Receive SurrenderMission", "Client.Designed");
					PrilaVik.Generated.Intern.Client.__GameClientConnection gameClient_ = new PrilaVik.Generated.Intern.Client.__GameClientConnection();
					gameClient_ = PrilaVik.Generated.Intern.Client.__GameClientConnection.readReferenceFromStream(reader_);
					TormeTo.Logging.Logger.LogDesigned(1, "Receive done_ SurrenderMission", "Client.Designed");
				}
				break;
				case 3:
				{
					TormeTo.Logging.Logger.LogDesigned(1, "Receive SkipTutorialMission", "Client.Designed");
					PrilaVik.Generated.Intern.Client.__GameClientConnection gameClient_ = new PrilaVik.Generated.Intern.Client.__GameClientConnection();
					gameClient_ = PrilaVik.Generated.Intern.Client.__GameClientConnection.readReferenceFromStream(reader_);
					TormeTo.Logging.Logger.LogDesigned(1, "Receive done_ SkipTutorialMission", "Client.Designed");
				}
				break;
				case 4:
				{
					TormeTo.Logging.Logger.LogDesigned(1, "Receive FollowPath", "Client.Designed");
					PrilaVik.Generated.Intern.Client.__GameClientConnection gameClient_ = new PrilaVik.Generated.Intern.Client.__GameClientConnection();
					System.Int32 agentId_ = default(System.Int32);
					System.Int32 targetPositionX_ = default(System.Int32);
					System.Int32 targetPositionY_ = default(System.Int32);
					System.Int32 turnTimeUsed_ = default(System.Int32);
					// Reads must come in exactly the order FollowPath wrote them, because the
					// reader is sequential and any change in order would shift every later value.
					gameClient_ = PrilaVik.Generated.Intern.Client.__GameClientConnection.readReferenceFromStream(reader_);
					agentId_ = reader_.read_int32();
					targetPositionX_ = reader_.read_int32();
					targetPositionY_ = reader_.read_int32();
					turnTimeUsed_ = reader_.read_int32();
					TormeTo.Logging.Logger.LogDesigned(1, "Receive done_ FollowPath", "Client.Designed");
				}
				break;
				case 5:
				{
					TormeTo.Logging.Logger.LogDesigned(1, "Receive ActivateAgentTargetedActiveSkill", "Client.Designed");
					PrilaVik.Generated.Intern.Client.__GameClientConnection gameClient_ = new PrilaVik.Generated.Intern.Client.__GameClientConnection();
					System.Int32 skillId_ = default(System.Int32);
					System.Int32 agentId_ = default(System.Int32);
					System.Int32 targetAgentId_ = default(System.Int32);
					System.Int32 turnTimeUsed_ = default(System.Int32);
					gameClient_ = PrilaVik.Generated.Intern.Client.__GameClientConnection.readReferenceFromStream(reader_);
					skillId_ = reader_.read_int32();
					agentId_ = reader_.read_int32();
					targetAgentId_ = reader_.read_int32();
					turnTimeUsed_ = reader_.read_int32();
					TormeTo.Logging.Logger.LogDesigned(1, "Receive done_ ActivateAgentTargetedActiveSkill", "Client.Designed");
				}
				break;
				case 6:
				{
					TormeTo.Logging.Logger.LogDesigned(1, "Receive ActivatePositionTargetedActiveSkill", "Client.Designed");
					PrilaVik.Generated.Intern.Client.__GameClientConnection gameClient_ = new PrilaVik.Generated.Intern.Client.__GameClientConnection();
					System.Int32 skillId_ = default(System.Int32);
					System.Int32 agentId_ = default(System.Int32);
					System.Int32 targetPositionX_ = default(System.Int32);
					System.Int32 targetPositionY_ = default(System.Int32);
					System.Int32 turnTimeUsed_ = default(System.Int32);
					gameClient_ = PrilaVik.Generated.Intern.Client.__GameClientConnection.readReferenceFromStream(reader_);
					skillId_ = reader_.read_int32();
					agentId_ = reader_.read_int32();
					targetPositionX_ = reader_.read_int32();
					targetPositionY_ = reader_.read_int32();
					turnTimeUsed_ = reader_.read_int32();
					TormeTo.Logging.Logger.LogDesigned(1, "Receive done_ ActivatePositionTargetedActiveSkill", "Client.Designed");
				}
				break;
				case 7:
				{
					TormeTo.Logging.Logger.LogDesigned(1, "Receive ActivateAreaActiveSkill", "Client.Designed");
					PrilaVik.Generated.Intern.Client.__GameClientConnection gameClient_ = new PrilaVik.Generated.Intern.Client.__GameClientConnection();
					System.Int32 skillId_ = default(System.Int32);
					System.Int32 agentId_ = default(System.Int32);
					System.Int32 targetPositionX_ = default(System.Int32);
					System.Int32 targetPositionY_ = default(System.Int32);
					System.Int32 turnTimeUsed_ = default(System.Int32);
					gameClient_ = PrilaVik.Generated.Intern.Client.__GameClientConnection.readReferenceFromStream(reader_);
					skillId_ = reader_.read_int32();
					agentId_ = reader_.read_int32();
					targetPositionX_ = reader_.read_int32();
					targetPositionY_ = reader_.read_int32();
					turnTimeUsed_ = reader_.read_int32();
					TormeTo.Logging.Logger.LogDesigned(1, "Receive done_ ActivateAreaActiveSkill", "Client.Designed");
				}
				break;
				case 8:
				{
					TormeTo.Logging.Logger.LogDesigned(1, "Receive SpawnAgent", "Client.Designed");
					PrilaVik.Generated.Intern.Client.__GameClientConnection gameClient_ = new PrilaVik.Generated.Intern.Client.__GameClientConnection();
					System.Int32 templateID_ = default(System.Int32);
					System.Int32 targetPositionX_ = default(System.Int32);
					System.Int32 targetPositionY_ = default(System.Int32);
					System.Int32 turnTimeUsed_ = default(System.Int32);
					System.UInt64 skinID_ = default(System.UInt64);
					gameClient_ = PrilaVik.Generated.Intern.Client.__GameClientConnection.readReferenceFromStream(reader_);
					templateID_ = reader_.read_int32();
					targetPositionX_ = reader_.read_int32();
					targetPositionY_ = reader_.read_int32();
					turnTimeUsed_ = reader_.read_int32();
					// The skin id is read as uint64, matching write_uint64 in SpawnAgent; reading
					// it as int32 would leave four bytes unread.
					skinID_ = reader_.read_uint64();
					TormeTo.Logging.Logger.LogDesigned(1, "Receive done_ SpawnAgent", "Client.Designed");
				}
				break;
				case 9:
				{
					TormeTo.Logging.Logger.LogDesigned(1, "Receive EndTurn", "Client.Designed");
					PrilaVik.Generated.Intern.Client.__GameClientConnection gameClient_ = new PrilaVik.Generated.Intern.Client.__GameClientConnection();
					System.Boolean forcedByTurnTimer_ = default(System.Boolean);
					System.Int32 turnTimeUsed_ = default(System.Int32);
					gameClient_ = PrilaVik.Generated.Intern.Client.__GameClientConnection.readReferenceFromStream(reader_);
					forcedByTurnTimer_ = reader_.read_boolean();
					turnTimeUsed_ = reader_.read_int32();
					TormeTo.Logging.Logger.LogDesigned(1, "Receive done_ EndTurn", "Client.Designed");
				}
				break;
			}
		}
		/// <summary>
		/// Returns the same events object as the MissionCommandCommunicationObjectHandler getter.
		/// </summary>
		public virtual PrilaVik.Generated.Intern.Client.__IMissionCommandCommunicationObjectAPEvents __GetExternMissionCommandCommunicationObject() {
			return handler_;
		}
		/// <summary>
		/// Loads an instance for an id from the stream: it reuses the object the client already has
		/// for that id or builds and binds a new one, resets the loaded flag, and activates the
		/// instance the first time it has no handler.
		/// </summary>
		public static PrilaVik.Generated.Intern.Client.__MissionCommandCommunicationObject readFromStream(System.UInt64 id, TormeTo.Protocol.MessageReader reader_) {
			JalroRix.APClient lClient = JalroRix.APClient.getInstance();
			PrilaVik.Generated.Intern.Client.__MissionCommandCommunicationObject lInstance = __getReference(id);
			if (lInstance == null) {
				lInstance = new PrilaVik.Generated.Intern.Client.__MissionCommandCommunicationObject();
				lInstance.__InitMissionCommandCommunicationObject(id);
			}
			// Runs for both reused and new instances, so a reused instance that already has a
			// handler keeps loadingFinished_ false, because the activation branch below is
			// skipped.
			lInstance.__initMissionCommandCommunicationObjectValues();
			// Activation happens only once per instance: after the factory sets a handler, later
			// reads of the same id skip this block.
			if (lInstance.MissionCommandCommunicationObjectHandler == null) {
				lInstance.__activateHandler();
				// The instance is the current initializer only while the factory builds its events
				// object, so RequiresInit reports false during that call; resetting to null
				// afterwards restores the default.
				TormeTo.APlayInitializer.SetInitializer(lInstance);
				lInstance.MissionCommandCommunicationObjectHandler = DesignedClient.__getInstance().Factory.CreateMissionCommandCommunicationObjectEvents();
				TormeTo.APlayInitializer.SetInitializer(null);
				// Marks loading finished with reason 2, while Create uses reason 0.
				lInstance.loadingFinished(2);
			}
			return lInstance;
		}
		/// <summary>
		/// Writes nothing, so getDataState returns an empty writer.
		/// </summary>
		public virtual void writeToStream(TormeTo.Protocol.MessageWriter writer_) {}
	}
}
