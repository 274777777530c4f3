/*
 * Connects to a server through a CoreClient and keeps the shared entities exchanged with it in
 * sync. Connection callbacks from the CoreClient arrive here as the ICoreClientEventHandler
 * methods. System messages are decoded under a lock by an APServerReceiver built with this client,
 * and the IAPServerReceiver callbacks below act on the results. Events that reference entities not
 * yet known are parked in queuedEntityEvents_, keyed by each missing id, which is requested
 * lazily; they are replayed once that entity is introduced. The client also runs NTP time sync,
 * averages ping, and matches return messages and searchable-entity answers to blocking waits or
 * delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using static TormeTo.Delegates;
using TormeTo.Entities;
using TormeTo.Logging;
using TormeTo.Protocol;
using TormeTo.Collections;
using TormeTo.Designed;
using TormeTo.Utils;

using JalroRix.Addons;
using JalroRix.Core;
using JalroRix.Entities;
using JalroRix.Networking;
using JalroRix.Networking.XmlSocket;
using JalroRix.Designed;

using TormeTo.DataTypes;

using TormeTo.Protocol.PrilaVikLevel;
using TormeTo.Protocol.APlayLevel;

namespace JalroRix
{
	/// <summary>
	/// Core Client that remotely extends the C# implementation.
	/// It registers to all startup Events created by the plattform implementation.
	/// </summary>
	public class APClient : ICoreClientEventHandler, IAPServerReceiver
	{
		/// <summary>
		/// The most recently constructed client; every constructor call overwrites it, and
		/// getInstance, IsDisconnected and StartNTPSync read it.
		/// </summary>
		static APClient instance_ = null;
		static ILogger logger_ = LogManager.GetLoggerByType(typeof(APClient));

		private DesignedDefinitions def_;
		private String protocolHash_;
		private String apVersion_;
		private SharedEntityManager entityManager;
		private APServerReceiver serverReceiver_;
		private IAPClientEventHandler handler_;
		private CoreClient coreClient_;
		private uint lastUsedChannel_;
		/// <summary>
		/// Maps the id of each missing entity to the events waiting for it; a waiting event sits in
		/// the list of every id it still needs. Access is guarded by locking this dictionary, and
		/// reset replaces it with a new instance.
		/// </summary>
		private Dictionary<ulong, List<QueuedEntityEvent>> queuedEntityEvents_;
		private ThreadSafeSet<EntityIdRange> ranges_;

		/// <summary>
		/// Stays true until the first NTP answer outside NTPTolerance, so that first restart of the
		/// sync is not logged as a warning.
		/// </summary>
		private bool firstNTPRequest;
		private bool idRangeRequested_;
		/// <summary>
		/// Server id received in onInitialized; onSystemMessage uses it as the source of messages
		/// that carry no explicit sender.
		/// </summary>
		private uint connectedServerId;
		private bool admin;
		private SyncedTime syncedTime;

		/// <summary>
		/// Plain reentrancy flag for parseEvent, not a lock.
		/// </summary>
		private bool currentlyParsing_;
		/// <summary>
		/// This client's own entity id, set in onInitialized and updated by onReplacedEntityId when
		/// the server replaces it.
		/// </summary>
		private ulong entityId;

		/// <summary>
		/// GetMsTime value at which the last NTP request was sent; onUpdate schedules from it and
		/// onNTPAnswer uses it as the request start for the round trip.
		/// </summary>
		private double lastNTPSync;
		private DateTime lastDeleteWish;

		/// <summary>
		/// Ids already delivered through onIntroduceSharedEntity; ensureExistingEntity treats a
		/// repeated introduction of such an id as needing queuing, and entityRemoved clears ids
		/// again.
		/// </summary>
		private ThreadSafeSet<ulong> introducedBefore;

		private DateTime startTime;
		internal string currentDomain;

		private bool reconnecting = false;
		/// <summary>
		/// StopAndSwitch sets switchMode and stores the queued flag in switch_wasQueued; the next
		/// Start restores that flag, and onInitialized then reports onConnectAfterSwitch instead of
		/// onConnect.
		/// </summary>
		private bool switchMode = false;
		private bool switch_wasQueued = false;
		private double lastObjectCheck = 0;
		/// <summary>
		/// Server id of the message currently being decoded, set inside the serverReceiver_ lock
		/// and copied into RawData.FromServerId by onSharedFieldEvent.
		/// </summary>
		internal uint serverReceiveSource = 0;

		public static string LastConnectAddress { get; set; }


		/// <summary>
		/// return the amount of milliseconds the memory sync should hold a reference before discarding.
		/// this is required when opening or reconnecting, to ensure to receive all introduce messages.
		/// </summary>
		public static uint MemoryHoldForceTimeInMs = 240000;

		public static bool AllowAutomaticEntityUnsubscription = true;

		/// <summary>
		/// inside this interval a ping measurement is taken, the shorter the more bandsize is required.
		/// </summary>
		public static uint PingIntervalInMs = 0;

		/// <summary>
		/// delay in milliseconds between automatic NTP syncs. 0 disables the automatic sync.
		/// </summary>
		public static uint AutomaticNTPSyncDelay = 10000;

		/// <summary>
		/// maximum time difference in milliseconds of an NTP answer before the sync is restarted.
		/// </summary>
		public static uint NTPTolerance = 1000;

		/// <summary>
		/// Static, so reset does not clear it; it grows by 1000 ms per automatic sync until it
		/// reaches AutomaticNTPSyncDelay (see onUpdate).
		/// </summary>
		private static uint currentNTPSyncDelay = 0;

		public static bool NetworkingEnabled = true;

		public static bool DebugMessagesEnabled = true;

		public static bool RecordingEnabled = true;


		/// <summary>
		/// average ping in milliseconds
		/// </summary>
		private int avgPing = 0;

		/// <summary>
		/// Time in Miliseconds that ping messages are sent
		/// </summary>
		private double lastPingStart = 0;

		/// <summary>
		/// Ping start time
		/// </summary>
		private double pingStart = 0;

		/// <summary>
		/// Written by both onNTPAnswer, as the raw NTP round trip, and onPong, as a smoothed value,
		/// so it reflects whichever ran last.
		/// </summary>
		public int AveragePing { get { return avgPing; } }




		///<summary>
		///this value is the amount of ms the reconnect is allowed to take.
		///if this value is set to 0 the automatic reconnect implementation is disabled
		///</summary>
		public static uint ReconnectTimeInMs = 0;


		///<summary>
		/// maximum amount of messages that will be stored inside the reconnect blocking queue
		///</summary>
		public static int MaxBufferedReconnectMessages = 1000;

		internal CoreClient CoreClient { get { return this.coreClient_; } }

		/// <summary>
		/// grants access to the built in entityManager for inner communication between all instances
		/// </summary>
		internal SharedEntityManager EntityManger
		{
			get { return entityManager; }
		}

		/// <summary>
		/// Returns null until the first APClient has been constructed.
		/// </summary>
		public static APClient getInstance()
		{
			return APClient.instance_;
		}

		/// <summary>
		/// The role id is cast to byte, so values above 255 wrap, e.g. 300 becomes 44. reset must
		/// run before SetQueued because reset is what creates coreClient_.
		/// </summary>
		public APClient(int roleId)
		{
			this.currentDomain = "";
			this.roleId = (byte)roleId;
			this.handler_ = null;
			instance_ = this;
			protocolHash_ = "";
			def_ = new DesignedDefinitions();
			addons = new List<IClientAddon>();
			this.startTime = DateTime.Now;
			reconnecting = false;
			reset();
			this.SetQueued(false);

		}

		/// <summary>
		/// Rebuilds all connection state from scratch: a new CoreClient, receiver and entity
		/// manager, so known entities, queued events and id ranges are discarded. lastNTPSync is
		/// set AutomaticNTPSyncDelay in the past, so onUpdate's first elapsed-time check passes
		/// immediately.
		/// </summary>
		internal void reset()
		{
			this.firstNTPRequest = true;
			this.lastDeleteWish = DateTime.Now;
			this.idRangeRequested_ = false;
			this.admin = false;
			reconnecting = false;
			this.pingStart = SyncedTime.GetMsTime();
			this.introducedBefore = new ThreadSafeSet<ulong>();
			currentlyParsing_ = false;
			this.lastUsedChannel_ = 0u;
			this.connectedServerId = 0u;
			lastNTPSync = SyncedTime.GetMsTime() - AutomaticNTPSyncDelay;
			queuedEntityEvents_ = new Dictionary<ulong, List<QueuedEntityEvent>>();
			coreClient_ = new CoreClient(this);
			ranges_ = new ThreadSafeSet<EntityIdRange>();
			serverReceiver_ = new APServerReceiver(this);
			entityManager = new SharedEntityManager(this);

			entityId = 0;
			this.apVersion_ = APVersion.getVersion();
			logger_.Info("APClient " + apVersion_ + " initialized");
			syncedTime = new SyncedTime();
		}

		/// <summary>
		/// Addons are consulted by the Start methods through onPreStart, so they must be registered
		/// before starting.
		/// </summary>
		public void RegisterAddon(IClientAddon addon)
		{
			addons.Add(addon);
		}


		public byte RoleId { get { return roleId; } }
		/// <summary>
		/// Sets a static flag on XmlSocketConnection, so it applies process-wide, not just to this
		/// client.
		/// </summary>
		public void EnableSocket(bool enabled)
		{
			XmlSocketConnection.Enabled = enabled;
		}

		/// <summary>
		/// The flag is held by the current CoreClient, which reset replaces.
		/// </summary>
		public void SetQueued(bool queued)
		{
			coreClient_.setQueued(queued);
		}

		/// <summary>
		/// The send time is stored before sending, so onNTPAnswer can measure the round trip from
		/// it.
		/// </summary>
		public void startNTPSync()
		{
			lastNTPSync = SyncedTime.GetMsTime();
			coreClient_.sendToSystem(APClientSender.simplePrepareNTPRequest(syncedTime.startNTP()));
		}

		/// <summary>
		/// onConnect puts this hash into the hello message, so it must be set before connecting.
		/// </summary>
		public void setProtocolHash(String hash)
		{
			protocolHash_ = hash;
		}

		public DesignedDefinitions getDef()
		{
			return def_;
		}

		private List<IClientAddon> addons;
		private byte roleId;

		/// <summary>
		/// Restores the queued flag that StopAndSwitch turned off. Each addon whose onPreStart
		/// returns false causes onConnectError on the handler, but the loop does not stop the
		/// connect that follows. currentDomain gets the local time appended to the address.
		/// </summary>
		public void Start(String address, IAPClientEventHandler handler)
		{
			if (switchMode)
			{
				coreClient_.setQueued(switch_wasQueued);
			}
			currentDomain = address + " " + System.DateTime.Now.ToString();
			admin = false;
			this.handler_ = handler;
			foreach (IClientAddon addon in addons)
				if (!addon.onPreStart(address))
					handler.onConnectError();
			reconnecting = false;

			logger_.Info("Starting " + address);
			coreClient_.connect(address);
			EnsureParseEvent();
		}

		public void Reconnect()
		{
			this.reconnecting = true;
			this.coreClient_.reconnect();
			EnsureParseEvent();
		}

		/// <summary>
		/// Unlike Start, this does not restore the queued flag saved by StopAndSwitch, and it
		/// stores the bare address as currentDomain.
		/// </summary>
		public void StartBalanced(String address, IAPClientEventHandler handler)
		{
			this.currentDomain = address;
			this.reconnecting = false;
			this.admin = false;
			this.handler_ = handler;
			logger_.Info("Starting balanced " + address);
			foreach (IClientAddon addon in addons)
				if (!addon.onPreStart(address))
					handler.onConnectError();

			coreClient_.connectBalanced(address);
			EnsureParseEvent();
		}

		/// <summary>
		/// Setting admin makes onConnect send the admin hello before the normal one.
		/// </summary>
		public void StartAdmin(String address, IAPClientEventHandler handler)
		{
			this.currentDomain = address;
			this.reconnecting = false;
			this.admin = true;
			this.handler_ = handler;
			foreach (IClientAddon addon in addons)
				if (!addon.onPreStart(address))
					handler.onConnectError();
			logger_.Info("Opening Admin " + address);
			coreClient_.connectAdmin(address);
			logger_.Info("after open");
			EnsureParseEvent();
		}
		private Timer eventParseTimer = null;
		/// <summary>
		/// Only in queued mode: arms a 30 s periodic timer that warns when parseEvent has not been
		/// called by its first tick.
		/// </summary>
		private void EnsureParseEvent()
		{
			if (coreClient_.isQueued)
			{
				eventParseTimer = new Timer(eventParseTimer_Elapsed, null, 30000, 30000);
			}
		}

		/// <summary>
		/// Runs on a timer thread. It logs once, clears firstEvent and stops the timer; a
		/// parseEvent call that came first has already stopped it.
		/// </summary>
		private void eventParseTimer_Elapsed(object sender)
		{
			if (firstEvent && CoreClient.isQueued)
			{
				logger_.Error("No FireEvents has been called in the first 30 seconds after start. Please call DoEvents from one of your threads to ensure to receive events or disable the event queue");
				firstEvent = false;
				Timer t = this.eventParseTimer;
				eventParseTimer = null;
				if (t!=null)
				{
					t.Change(Timeout.Infinite, Timeout.Infinite);
				}
				
			}

		}
		/// <summary>
		/// The queued flag is saved and switched off before disconnecting. skipNextDisconnect is
		/// true only during disconnect(), so a handler notification raised inside that call is
		/// suppressed, while a later one is not.
		/// </summary>
		public void StopAndSwitch()
		{
			this.switch_wasQueued = this.coreClient_.isQueued;
			this.skipNextDisconnect = true;
			switchMode = true;
			this.coreClient_.setQueued(false);
			coreClient_.disconnect();
			this.skipNextDisconnect = false;
			reconnecting = false;
		}


		/// <summary>
		/// skipNextDisconnect stays true here until onDisconnect consumes it, suppressing exactly
		/// one handler notification. Clearing switchMode makes the next onInitialized report a
		/// plain onConnect.
		/// </summary>
		public void Stop()
		{
			this.reconnecting = false;
			this.skipNextDisconnect = true;
			switchMode = false;
			coreClient_.disconnect();
		}

		private bool firstEvent = true;

		/// <summary>
		/// The first call cancels the startup watchdog timer. An overlapping call while fireEvents
		/// is running logs an error and returns false; otherwise the result of fireEvents is
		/// returned.
		/// </summary>
		public bool parseEvent()
		{
			if (firstEvent)
			{
				firstEvent = false;
				Timer t = this.eventParseTimer;
				eventParseTimer = null;
				if (t!=null)
				{
					t.Change(Timeout.Infinite, Timeout.Infinite);
				}
				
			}
			if (!currentlyParsing_)
			{
				currentlyParsing_ = true;
				bool retval = coreClient_.fireEvents();
				currentlyParsing_ = false;
				return retval;
			}
			logger_.Error("Multiple Parse Events at the same time. Currently this is not necessary in csharp clients");
			return false;
		}

		/// <summary>
		/// Runs after each system message when the queue is off. Example with AutomaticNTPSyncDelay
		/// 10000: the first sync is immediate and currentNTPSyncDelay becomes 1000, the next
		/// follows after 1000 ms and raises it to 2000, and so on until the gap stays at 10000.
		/// checkHolding runs even while disconnected.
		/// </summary>
		private void onUpdate()
		{
			if (coreClient_.isConnected())
			{
				if (AutomaticNTPSyncDelay != 0)
				{
					if ((SyncedTime.GetMsTime() - lastNTPSync) >= currentNTPSyncDelay)
					{
						if (currentNTPSyncDelay < AutomaticNTPSyncDelay)
						{
							currentNTPSyncDelay += 1000;
							if (AutomaticNTPSyncDelay < currentNTPSyncDelay)
							{
								currentNTPSyncDelay = AutomaticNTPSyncDelay;
							}
						}
						startNTPSync();
					}
				}

			}
			entityManager.checkHolding();
		}

		public static String GetLoggedEventsAsText()
		{
			return "TODO..";
		}

		public void setHandler(IAPClientEventHandler handler)
		{
			this.handler_ = handler;
		}

		/// <summary>
		/// Sent to the system channel, whereas ensureExistingEntity sends the same request to the
		/// entity's owner server.
		/// </summary>
		public void requestLazyEntity(ulong id_)
		{
			logger_.Debug("requestLazyEntity");
			coreClient_.sendToSystem(APClientSender.simplePrepareRequestLazyEntity(id_));
		}

		/// <summary>
		/// returns the event handler that has been assigned to this sharedEntity instance.
		/// returns null in case of local entities
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public ISharedEntityEvents getSharedEntityEvents(ulong id)
		{
			SharedEntity e = (entityManager.getEntity(id) as SharedEntity);
			if (e == null) return null;
			return e.getHandler();
		}

		/// <summary>
		/// Idempotent: an already known id is returned as is and Type__ is ignored; only a new
		/// entity takes its definition from def_.
		/// </summary>
		public SharedEntity createSharedEntity(ulong Entity__, uint Type__)
		{
			logger_.Debug(("InitiateSharedEntity " + Entity__));
			SharedEntity e = (entityManager.getEntity(Entity__) as SharedEntity);
			if (e == null)
			{
				logger_.Debug("creating shared entity " + Entity__ + " " + Type__);
				e = new SharedEntity(this, Entity__, Type__, def_.getEntityType(Type__));
				entityManager.addEntity(e);
			}
			else
			{
				logger_.Debug("InitiateSharedEntity " + Entity__ + "allready known... skipped");
			}

			return e;
		}

		/// <summary>
		/// Returns 1 through 19999 in turn. Example: after 19999 the increment gives 20000, which
		/// fails the check, so the counter is reset and 0 is returned; the next call gives 1 again.
		/// </summary>
		private uint getNextFreeChannel()
		{
			if (++lastUsedChannel_ < 20000)
			{
				return lastUsedChannel_;
			}
			logger_.Info("Communication Channels full");
			lastUsedChannel_ = 0;
			return lastUsedChannel_;
		}

		public DateTime getSyncedTime()
		{
			return syncedTime.getSyncedTime();
		}

		// implements the aplaycorelcient interface
		public void onConnect()
		{
			// An admin connection sends the admin hello and then, if not reconnecting, also the
			// normal hello with version, protocol hash and role id. A reconnect sends no hello and
			// only tells the handler.
			logger_.Debug("onPrilaVikConnect");
			if (admin)
			{
				logger_.Debug("identifying as admin");
				coreClient_.sendToSystem(APClientSender.simplePrepareHello("admin", "admin", 0));
				ensureEntityIdRange();
			}
			if (!reconnecting)
			{
				MessageWriter writer = new MessageWriter();
				APClientSender.prepareHello(apVersion_, protocolHash_, this.RoleId, writer);
				coreClient_.sendToSystem(writer);
			}
			else
			{
				logger_.Info("Reconnected !");
				handler_.onReconnect();
				reconnecting = false;
			}


			logger_.Debug("onPrilaVikConnect done");
		}

		private void ensureEntityIdRange()
		{
		}

		private void connectionLost()
		{
			reset();
		}

		/// <summary>
		/// A failed first connect resets all state; a failed reconnect keeps the state and only
		/// clears the reconnecting flag. The handler is told in both cases.
		/// </summary>
		public void onConnectError()
		{
			logger_.Info("onPrilaVikConnectError");
			if (!reconnecting)
			{
				connectionLost();
				handler_.onConnectError();
			}
			else
			{
				reconnecting = false;
				handler_.onConnectError();
			}


		}

		// if true, the next disconnect is not passed on to the handler
		private bool skipNextDisconnect = false;


		/// <summary>
		/// With ReconnectTimeInMs at 0, automatic reconnect is off and state is reset right away;
		/// otherwise entities are kept for a later reconnect. skipNextDisconnect is consumed either
		/// way.
		/// </summary>
		public void onDisconnect()
		{
			logger_.Info("onPrilaVikDisconnect");
			if (ReconnectTimeInMs == 0)
			   connectionLost();

			if (!skipNextDisconnect)
				handler_.onDisconnect();
			this.skipNextDisconnect = false;

		}

		/// <summary>
		/// A rejection always ends any reconnect and resets state before the handler is told.
		/// </summary>
		public void onConnectionRejected(string Reason__)
		{
			logger_.Info("onConnectionRejected " + Reason__);
			this.reconnecting = false;
			connectionLost();
			handler_.onConnectionRejected(Reason__);
		}

		/// <summary>
		/// The lock keeps serverReceiveSource stable for the whole decode and serialises decoding
		/// with onDirectSystemMessage. Before onInitialized, connectedServerId is still 0.
		/// </summary>
		public void onSystemMessage(MessageReader msg)
		{
			logger_.Debug("onPrilaVikSystemMessage");
			lock (serverReceiver_)
			{
				serverReceiveSource = connectedServerId;
				serverReceiver_.receive(msg);
			}
			
			if (!IsQueued)
			{
				onUpdate();
			}

		}

		/// <summary>
		/// Same as onSystemMessage, but decoded callbacks see the sending server's id as their
		/// source.
		/// </summary>
		public void onDirectSystemMessage(uint fromServer, MessageReader msg)
		{
			logger_.Debug("onPrilaVikDirectSystemMessage from Server " + fromServer);
			lock (serverReceiver_)
			{

				serverReceiveSource = fromServer;

				serverReceiver_.receive(msg);
			}
			if (!IsQueued)
			{
				onUpdate();
			}
		}

		/// <summary>
		/// The ids are stored before the handler is called, so the handler can already rely on
		/// them.
		/// </summary>
		public void onInitialized(APDateTime SyncedTime__, uint connectedServerId, ulong entityId)
		{
			this.connectedServerId = connectedServerId;
			logger_.Info("onInitialized EntityID " + entityId);
			this.entityId = entityId;
			logger_.Info("initialized done");
			if (switchMode)
				handler_.onConnectAfterSwitch(entityId);
			else
				handler_.onConnect(entityId);
		}


		/// <summary>
		/// Builds a queued event from the reader's failed references other than the entity itself.
		/// introduction is false, so ensureExistingEntity gets canBeFine false and every such
		/// reference is queued even if it is known now. Code 2 marks a field event for replay by
		/// releaseQueuedEventsFor. A reader without failed references yields null, which is only
		/// logged.
		/// </summary>
		public void StoreFailedFieldEvent(SharedEntity e, ushort Field__, RawData Data__, MessageReader reader)
		{
			QueuedEntityEvent event_ = ensureEntityReaderReferencesAreExisting(e.getId(), reader, false);
			if (event_ != null)
			{
				this.addHoldingEvents(reader, event_, e);
				logger_.Debug("holding back event " + e.getId() + " field " + Field__);
				event_.data = Data__;
				event_.entity = e.getId();
				event_.event_ = 2;
				event_.field = Field__;
			}
			else
			{
				logger_.Error("error while holding back event " + e.getId() + " field " + Field__ + " nothing to hold.");
			}
		}

		/// <summary>
		/// ensureEntityReferencesAreExisting returns an event when the entity is unknown or has no
		/// handler yet; otherwise the field fires directly. For an unknown entity the payload is
		/// stored in the queued event, while a known entity's payload goes through
		/// StoreFailedFieldEvent. The source server is stamped on the data before either path, and
		/// a replay re-enters this method.
		/// </summary>
		public void onSharedFieldEvent(ulong Entity__, ushort Field__, RawData Data__)
		{

			SharedEntity e = (entityManager.getEntity(Entity__) as SharedEntity);

			QueuedEntityEvent event_ = ensureEntityReferencesAreExisting(Entity__, true, false);
			Data__.FromServerId = this.serverReceiveSource;
			if (event_ != null)
			{
				if (e == null)
				{
					event_.data = Data__;
					event_.entity = Entity__;
					event_.event_ = 2;
					event_.field = Field__;
				}
				else
				{
					StoreFailedFieldEvent(e, Field__, Data__, MessageReader.FromRawData(Data__));
				}
			}
			else if (e.getHandler() != null)
			{

				logger_.Debug("onSharedFieldEvent " + e.ToString() + " " + Field__ + " name " + e.getFieldDef().getFieldName(Field__));

				e.TryFireFieldEvent(Field__, Data__);
			}
			else
			{
				logger_.Warn("SharedFieldEvent received before Handler was set Etity " + Entity__);
				StoreFailedFieldEvent(e, Field__, Data__, MessageReader.FromRawData(Data__));
			}


		}


		//
		//    Consistency of Entity Ids
		//
		public void onSharedEntitySetOwner(ulong Entity__, ushort Type__)
		{
			// Creates the entity from its type definition if unknown, then marks it owned. Replays
			// of queued events with code 3 arrive here.
			logger_.Debug("onSharedEntitySetOwner " + Entity__ + " " + Type__);
			SharedEntity e = (entityManager.getEntity(Entity__) as SharedEntity);
			if (e == null)
			{
				//pass through to other handlers -> create object
				logger_.Debug("creating shared entity " + Entity__ + " " + Type__);
				e = new SharedEntity(this, Entity__, Type__, def_.getEntityType(Type__));
				entityManager.addEntity(e);
			}
			logger_.Debug("setting e owned " + e.getId());
			e.setOwned(true);

		}

		/// <summary>
		/// An unknown id is ignored rather than created.
		/// </summary>
		public void onSharedEntityRemoveOwner(ulong Entity__)
		{
			logger_.Debug("onSharedEntityRemoveOwner " + Entity__);
			SharedEntity e = (entityManager.getEntity(Entity__) as SharedEntity);
			if (e == null)
			{
				logger_.Debug("not required to remove owner, ob unknown");
			}
			else
			{

				e.setOwned(false);
			}

		}

		public SharedEntity getSharedEntityById(ulong id)
		{
			return entityManager.getEntity(id) as SharedEntity;
		}

		// JalroRix interface
		public static void LogDesigned(int level, String msg)
		{
			Console.WriteLine("LogDesigned " + level + " " + msg);
		}


		/// <summary>
		/// Clears the pending-request flag and adds the range to ranges_.
		/// </summary>
		public void onIntroduceIdRange(EntityIdRange Range__)
		{
			idRangeRequested_ = false;
			ranges_.add(Range__);
		}


		/// <summary>
		/// An entity counts as fine when it is known and has a handler; for introductions it must
		/// also not have been introduced before, and canBeFine false forces queuing. Callers must
		/// hold the queuedEntityEvents_ lock. Example: two field events for unknown id 42: the
		/// first creates the list and sends one lazy request to the owner server, and the second
		/// only appends, so just one request goes out. When fine, the event passed in is returned
		/// unchanged, possibly null.
		/// </summary>
		internal QueuedEntityEvent ensureExistingEntity(ulong id, QueuedEntityEvent entityEvent, bool introduction, bool canBeFine = true)
		{

			Entity e = entityManager.getEntity(id);
			bool fine = e != null && e.getHandler() != null;
			if (fine)
			{
				if (introduction)
				{
					fine = !introducedBefore.contains(id);
				}
			}
			if (!canBeFine) fine = false;
			if (!fine)
			{
				logger_.Debug("missing entity reference " + id);

				if (entityEvent == null)
				{
					entityEvent = new QueuedEntityEvent();
				}


				if (!queuedEntityEvents_.ContainsKey(id))
				{
					logger_.Debug("requesting entity " + id);
					queuedEntityEvents_.Add(id, new List<QueuedEntityEvent>());

					coreClient_.sendToOwnerServer(id, APClientSender.simplePrepareRequestLazyEntity(id));
				}

				entityEvent.addRequiredEntity(id);
				List<QueuedEntityEvent> waitingEvents = queuedEntityEvents_[id];
				waitingEvents.Add(entityEvent);
				return entityEvent;
			}

			return entityEvent;
		}

		/// <summary>
		/// With addFirst false nothing is checked and null is returned.
		/// </summary>
		internal QueuedEntityEvent ensureEntityReferencesAreExisting(ulong id, bool addFirst, bool introduction)
		{

			QueuedEntityEvent retval = null;

			lock (this.queuedEntityEvents_)
			{
				if (addFirst)
					retval = ensureExistingEntity(id, retval, introduction);
			}
			return retval;
		}
		/// <summary>
		/// One event is shared across all failed references, since retval is passed back in and
		/// collects each missing id. The linking block runs only when that event is first created;
		/// later references return the same event, so newEvent equals retval. At that point, events
		/// already waiting for id are also made to wait for ref_. Example: if event X waits for 7,
		/// introducing 7 with a failed reference 9 makes X wait for 9 too.
		/// </summary>
		internal QueuedEntityEvent ensureEntityReaderReferencesAreExisting(ulong id, MessageReader entities, bool introduction)
		{

			QueuedEntityEvent retval = null;
			if (entities.FailedReferences == null) return null;
			lock (this.queuedEntityEvents_)
			{
				foreach (ulong ref_ in entities.FailedReferences)
				{
					if (ref_ != id)
					{
						QueuedEntityEvent newEvent = ensureExistingEntity(ref_, retval, introduction, introduction);
						if (newEvent != retval && (newEvent != null))
						{
							logger_.Debug("registering contained failed entities for " + id + " " + ref_);
							if (queuedEntityEvents_.ContainsKey(id))
							{
								List<QueuedEntityEvent> eventsWaitingForId = queuedEntityEvents_[id];
								if (eventsWaitingForId != null)
								{
									List<QueuedEntityEvent> eventsWaitingForRef = queuedEntityEvents_[ref_];
									foreach (QueuedEntityEvent event_ in eventsWaitingForId)
									{
										event_.addRequiredEntity(ref_);
										eventsWaitingForRef.Add(event_);
									}

								}
							}
							retval = newEvent;
						}
					}
				}


			}
			return retval;
		}

		/// <summary>
		/// Each waiting event drops this id; when removeRequiredEntity returns true, the event is
		/// replayed by its code: 1 introduce, 2 field, 3 set owner. Replays run while the lock is
		/// held; C# locks are reentrant, so the replayed callbacks can take the same lock again.
		/// The key is removed after the whole list has been processed.
		/// </summary>
		internal void releaseQueuedEventsFor(ulong Entity__)
		{
			lock (this.queuedEntityEvents_)
			{
				if (queuedEntityEvents_.ContainsKey(Entity__))
				{
					logger_.Debug("delayed events for entity " + Entity__);
					List<QueuedEntityEvent> eventlist = queuedEntityEvents_[Entity__];
					foreach (QueuedEntityEvent x in eventlist)
					{
						logger_.Debug("has queued event for " + x.entity);
						if (x.removeRequiredEntity(Entity__))
						{
							logger_.Debug("releasing queued event for " + x.entity);
							if (x.event_ == 1)
							{
								this.onIntroduceSharedEntity(x.entity, x.field, x.data);
							}
							else if (x.event_ == 2)
							{
								this.onSharedFieldEvent(x.entity, x.field, x.data);
							}
							else if (x.event_ == 3)
							{
								this.onSharedEntitySetOwner(x.entity, x.field);
							}
							x.Released();
						}
					}
					queuedEntityEvents_.Remove(Entity__);
					logger_.Debug("delayed events for entity " + Entity__ + " finished");

				}
				else
				{
					logger_.Debug("nothing to relase for " + Entity__ + " finished");
				}
			}
		}

		/// <summary>
		/// The handler is expected to create the SharedEntity from the reader, since it is looked
		/// up and used right afterwards. If the payload was not fully decoded, the introduction is
		/// queued with introduction true. Releasing waiters comes last, so replayed events find the
		/// entity and its handler in place.
		/// </summary>
		public void onIntroduceSharedEntity(ulong Entity__, ushort Type__, RawData Data__)
		{
			logger_.Debug("onIntroduceSharedEntity " + Entity__);
			introducedBefore.add(Entity__);

			MessageReader writer = MessageReader.FromRawData(Data__);
			handler_.onIntroduceSharedEntity(Entity__, Type__, writer);
			SharedEntity entity = getSharedEntityById(Entity__);
			entity.updateReferenceList(writer.References);
			entity.subscribedByServerRecursive();
			if (!writer.isEventFullyReceived())
			{
				logger_.Debug("something failed in introduce, event has not been published " + Entity__);
				QueuedEntityEvent event_ = ensureEntityReaderReferencesAreExisting(Entity__, writer, true);
				if (event_ != null)
					this.addHoldingEvents(writer, event_, entity);
			}
			releaseQueuedEventsFor(Entity__);
		}

		/// <summary>
		/// Registers the entity and every known shared entity referenced by the reader with the
		/// event; referenced ids that are not known are skipped.
		/// </summary>
		private void addHoldingEvents(MessageReader reader, QueuedEntityEvent event_, SharedEntity entity)
		{
			if (entity != null) event_.addHoldingEntity(entity);
			if (event_ != null)
			{
				if (reader.References != null)
				{
					foreach (ulong id in reader.References)
					{
						SharedEntity sharedsub = (entityManager.getEntity(id) as SharedEntity);
						if (sharedsub != null) event_.addHoldingEntity(sharedsub);
					}
				}
			}
		}

		public bool isAdmin { get { return admin; } }
		/// <summary>
		/// The time since the request overwrites avgPing. When the offset from setSyncedTimeNTP
		/// exceeds NTPTolerance in either direction, a new request is sent. Example with the
		/// default of 1000: 1500 or -1200 restarts the sync, while -800 is accepted.
		/// </summary>
		public void onNTPAnswer(APDateTime T1__, APDateTime T2__)
		{
			double diffToLast = SyncedTime.GetMsTime() - lastNTPSync;
			this.avgPing = (int)diffToLast;
			double diff = this.syncedTime.setSyncedTimeNTP(T1__, T2__);
			if (Math.Abs(diff) > NTPTolerance) {
				if (!this.firstNTPRequest)
				{
					logger_.Warn("too big NTP difference " + diff + " restarting sync " + avgPing + " average ping " + diffToLast + " last Ping");
				}
				this.firstNTPRequest = false;
				this.startNTPSync();
			}
			

		}

		/// <summary>
		/// Smooths the ping value, weighting the new sample at 0.7. Example: avgPing 100 and a new
		/// sample of 200 give 30 + 140 = 170. While avgPing is 0, the sample is taken directly.
		/// </summary>
		public void onPong()
		{
			double diff = SyncedTime.GetMsTime() - pingStart;
			if (avgPing == 0)
				avgPing = (int)Math.Round(diff);
			else
				avgPing = (int)Math.Round((avgPing * 0.3) + 0.7 * diff);
			pingStart = 0;
			lastPingStart = SyncedTime.GetMsTime();

		}
		/// <summary>
		/// called whenever a shared entity is deleted or an instance lost its ownership
		/// </summary>
		/// <param name="entity"></param>
		internal void entityRemoved(Entity entity)
		{
			// Lets the id be introduced again without being treated as a repeat.
			this.introducedBefore.remove(entity.getId());
		}
		public bool IsConnected
		{
			get
			{
				if (this.coreClient_ == null) return false;
				return this.coreClient_.isConnected();
			}
		}
		/// <summary>
		/// Reports disconnected when no client has been constructed yet.
		/// </summary>
		public static bool IsDisconnected
		{
			get
			{
				if (getInstance() == null) return true;
				return !getInstance().IsConnected;
			}
		}


		#region TEST

		/// <summary>
		/// Matches the exact type or any type the definition of type reports as derived; ownedOnly
		/// additionally requires ownership.
		/// </summary>
		public IEnumerable<SharedEntity> GetAllEntitiesForRecord(int type, bool ownedOnly)
		{
			List<SharedEntity> entities = new List<SharedEntity>();
			foreach (BasicEntity e in this.entityManager.getEntityIterator())
			{
				SharedEntity s = (e as SharedEntity);
				if (s.getType() == type || def_.getEntityType((uint)type).isDerivedType(s.getType()))
				{
					if (!ownedOnly || s.isOwned())
						entities.Add(s);
				}
			}
			return entities;
		}
        
		/// <summary>
		/// Linear search over the matches; returns null when no entity has that TestOrderId.
		/// </summary>
		public SharedEntity GetEntityByCreationForRecord(int type, bool ownedOnly, int id)
		{
            foreach (SharedEntity se in GetAllEntitiesForRecord(type, ownedOnly))
				if (se.TestOrderId == id)
					return se;
			return null;
		}

		/// <summary>
		/// The smallest time since creation is the newest entity; on a tie, the first one iterated
		/// is kept.
		/// </summary>
		public SharedEntity GetLastEntityForRecord(int type, bool ownedOnly)
		{
			int mintime = int.MaxValue;
			SharedEntity e_ = null;
			foreach (BasicEntity e in this.entityManager.getEntityIterator())
			{
				SharedEntity s = (e as SharedEntity);
				if (s.getType() == type || def_.getEntityType((uint)type).isDerivedType(s.getType()))
				{
					if (!ownedOnly || s.isOwned())
					{
						if (s.getMsSinceCreate() < mintime)
						{
							mintime = s.getMsSinceCreate();
							e_ = s;
						}
					}

				}
			}
			return e_;
		}

		/// <summary>
		/// The largest time since creation is the oldest entity. Comparison is strict against a
		/// start of 0, so an entity aged 0 ms is not chosen.
		/// </summary>
		public SharedEntity GetFirstEntityForRecord(int type, bool ownedOnly)
		{
			int maxtime = 0;
			SharedEntity e_ = null;
			foreach (BasicEntity e in this.entityManager.getEntityIterator())
			{
				SharedEntity s = (e as SharedEntity);
				if (s.getType() == type || def_.getEntityType((uint)type).isDerivedType(s.getType()))
				{
					if (!ownedOnly || s.isOwned())
					{
						if (s.getMsSinceCreate() > maxtime)
						{
							maxtime = s.getMsSinceCreate();
							e_ = s;
						}
					}

				}
			}
			return e_;
		}

		private static int testId = 0;
		/// <summary>
		/// Static counter shared by all instances; the first call returns 0.
		/// </summary>
		public int GetNextIdForTest()
		{
			return testId++;
		}
		#endregion
		#region rest

		public void onReplacedEntityId(ulong oldId__, ulong newId__)
		{
			SharedEntity e= null;
			// Ids whose low uint is 0 are looked up among local entities, all others among shared
			// entities.
			if (PrilaVikUtils.getLowUInt(oldId__) == 0)
			{
				e = (entityManager.getLocalEntity(oldId__) as SharedEntity);
			}
			else
			{
				e= (entityManager.getEntity(oldId__) as SharedEntity);
			}
			if (e != null)
			{
				e.onReplaceEntityId(oldId__, newId__);
			}
			else
			{
				logger_.Warn("onReplacedEntityId " + oldId__ + " failed because entity does not exist");
			}
			// The communication layer still uses this client's old id, so it is kept in step here.
			if (oldId__ == this.entityId)
			{
				// the client is replaced. We know that because the client id is used inside the communictaion
				// layer and the upper layer was not notified about it
				// so we need to store the new id for correct handling
				this.entityId = newId__;
				logger_.Info("local Entity id changed " + oldId__ + " to " + newId__);
			}


		}

		public void onUnsubscribeRecursive(ulong Entity__)
		{
			SharedEntity e = (entityManager.getEntity(Entity__) as SharedEntity);
			if (e != null)
			{
				e.unSubscribedByServerRecursive();
			}
			else
			{
				logger_.Warn("onUnsubscribeRecursive " + Entity__ + " failed because entity does not exist");
			}
		}

		public void RecordEvent(MessageWriter writer)
		{
			// Sends the writer's raw bytes wrapped as a record event.
			coreClient_.sendToSystem(APClientSender.simplePrepareRecordEvent(writer.asRawData()));
		}

		public void SendRpcAnswer(uint returnId, uint serverTarget, ulong clientTarget, MessageWriter writer)
		{
			this.coreClient_.sendToSystem(APClientSender.simplePrepareReturnMessage(returnId, serverTarget, clientTarget, writer.asRawData()));
		}

		uint returnId = 0;
		/// <summary>
		/// Post-increment starting at 0; in C#'s default unchecked context it wraps at
		/// uint.MaxValue.
		/// </summary>
		internal uint getNextReturnId()
		{
			return returnId++;
		}

		/// <summary>
		/// maps returnids to their corresponding answer messages.
		/// </summary>
		private ThreadSafeMap<uint, MessageReader> returnAnswers = new ThreadSafeMap<uint, MessageReader>();

		/// <summary>
		/// maximum delay inside the WaitForReturn blocking call.
		/// This is also a maximal value before the field valuecall will start without return.
		/// </summary>
		public uint ReturnWaitTimeoutInMs = 30000; // 30 seconds
		/// <summary>
		/// Polls every 10 ms on the calling thread and removes the answer it takes. After
		/// ReturnWaitTimeoutInMs it throws TimeoutException, and an answer that arrives later stays
		/// stored in returnAnswers.
		/// </summary>
		internal MessageReader WaitForReturn(uint returnID)
		{
			DateTime start = DateTime.Now;
			while ((DateTime.Now - start).TotalMilliseconds < ReturnWaitTimeoutInMs)
			{
				if (returnAnswers.contains(returnID))
				{
					MessageReader reader_ = returnAnswers.get(returnID);
					returnAnswers.remove(returnID);
					return reader_;
				}
				Thread.Sleep(10);
			}
			throw new TimeoutException("Wait timeout");
		}

		private ThreadSafeMap<uint, MessageReaderDelegate> returnDelegates = new ThreadSafeMap<uint, MessageReaderDelegate>();

		internal void WaitForReturnDelegate(uint returnID, MessageReaderDelegate dele)
		{
			this.returnDelegates.add(returnID, dele);
		}

		/// <summary>
		/// A registered delegate is removed and then called on the receiving thread; without one,
		/// the answer is stored for WaitForReturn to pick up.
		/// </summary>
		public void onReturnMessage(uint ReturnId__, RawData Data__)
		{
			//is it a answer for a delegate
			if (this.returnDelegates.contains(ReturnId__))
			{
				//then call the delegate on this thread..
				MessageReaderDelegate d = this.returnDelegates.get(ReturnId__);
				returnDelegates.remove(ReturnId__);
				d(MessageReader.FromRawData(Data__));
			}
			else
			{
				//otherwise wait for the owner to consume it.
				this.returnAnswers.add(ReturnId__, MessageReader.FromRawData(Data__));
			}
		}

		public void staticCallField(ushort type, ushort fieldId, MessageWriter data)
		{
			this.staticRealCall(type, fieldId, data, false);
		}

		public MessageReader staticCallFieldWithReturn(ushort type, ushort fieldId, MessageWriter data)
		{
			// Blocks until the answer arrives or WaitForReturn throws.
			return WaitForReturn(this.staticRealCall(type, fieldId, data, true));
		}

		public void staticCallFieldWithReturnDelegate(ushort type, ushort fieldId, MessageWriter data, MessageReaderDelegate messageReaderDelegate)
		{
			// With a null delegate, the call is still sent with a return id, and the answer goes
			// to returnAnswers.
			uint id = this.staticRealCall(type, fieldId, data, true);
			if (messageReaderDelegate != null)
			{
				WaitForReturnDelegate(id, messageReaderDelegate);
			}

		}

		/// <summary>
		/// With a return requested, the return id, a zero uint32 and this client's id are appended
		/// after the caller's data; without one, 0 is returned.
		/// </summary>
		private uint staticRealCall(ushort type, ushort fieldId, MessageWriter data, bool return_)
		{
			uint id = 0;
			if (return_)
			{
				id = this.getNextReturnId();
				data.write_uint32(id);
				data.write_uint32(0);
				data.write_uint64(this.CoreClient.ClientId);
			}
			CoreClient.sendToSystem(APClientSender.simplePrepareStaticSharedFieldEvent(type, fieldId, data.asRawData()));
			return id;
		}



		public void onRoundFinished(ulong Entity__, int round__)
		{
			SharedEntity e = (entityManager.getEntity(Entity__) as SharedEntity);
			if (e != null)
			{
				e.RemoteRoundChanged(round__);
			}
			else
			{
				logger_.Warn("onRoundFinished " + Entity__ + " failed because entity does not exist");
			}
		}

		public bool IsQueued { get { return this.coreClient_.isQueued; } }

		/// <summary>
		/// convenience. Prefer using the member variant.
		/// </summary>
		public static void StartNTPSync()
		{
			// Throws if no client has been constructed, since instance_ is null.
			instance_.startNTPSync();
		}

		private ThreadSafeMap<String, ulong> requestEntityAnswers = new ThreadSafeMap<string, ulong>();
		private ThreadSafeSet<String> requestEntityWaits = new ThreadSafeSet<string>();

		/// <summary>
		/// maximum delay inside the request entity method. After that time a timeout message is raised.
		/// </summary>
		public static uint RequestEntityAnswerTime = 30000;
		/// <summary>
		/// The answer slot is keyed as type plus key, e.g. type 5 with key "door" gives "5_door".
		/// Polls every 10 ms; on timeout the wait is unregistered and TimeoutException is thrown.
		/// </summary>
		public ulong RequestEntity(ushort type, string key_)
		{
			this.coreClient_.sendToSystem(APClientSender.simplePrepareRequestSearchable(type,  key_));
			DateTime start = DateTime.Now;
			string txt = type + "_" + key_;
			requestEntityWaits.add(txt);
			while ((DateTime.Now - start).TotalMilliseconds < RequestEntityAnswerTime)
			{
				if (requestEntityAnswers.contains(txt))
				{
					ulong answer = requestEntityAnswers.get(txt);
					requestEntityAnswers.remove(txt);
					return answer;
				}
				Thread.Sleep(10);
			}
			requestEntityWaits.remove(txt);
			throw new TimeoutException("Request Entity: Wait timeout");
		}

		// each type + request has an own answer slot
		private ThreadSafeMap<String, UlongDelegate> requestEntityDelegates = new ThreadSafeMap<string, UlongDelegate>();

		/// <summary>
		/// Uses the same type_key slot format as RequestEntity, so onRequestSearchableAnswer can
		/// match the answer.
		/// </summary>
		public void RequestEntityDelegate(ushort type, string returnID, UlongDelegate dele)
		{
			this.coreClient_.sendToSystem(APClientSender.simplePrepareRequestSearchable(type, returnID));
			string txt = type + "_" + returnID;
			this.requestEntityDelegates.add(txt, dele);
		}

		/// <summary>
		/// A registered delegate is served first. The blocking slot is filled only if RequestEntity
		/// is still waiting on that key, so an answer that nobody awaits is dropped.
		/// </summary>
		public void onRequestSearchableAnswer(ushort Type__, string Key__, ulong id)
		{
			string txt = Type__ + "_" + Key__;
			UlongDelegate dele =this.requestEntityDelegates.get(txt);
			if (dele != null)
			{
				this.requestEntityDelegates.remove(txt);
				dele(id);
			}
			txt = Type__ + "_" + Key__;
			//only used for blocking queries
			if (requestEntityWaits.contains(txt))
			{
				requestEntityWaits.remove(txt);
				requestEntityAnswers.add(txt, id);
			}
		}

		#endregion
	}
}
