/*
 * Provides a base map commander that adds three mechanisms to the team commander. Named turn
 * events are scheduled into runtime data and fired from OnUpdate once per new round. An entity
 * tracker records spawn and alive state for template ids and for agents, and it writes their ids
 * into runtime data so that tracking can be rebuilt. Reaction tables map the leading hint of
 * relayed information, or a message string, to actions; the default actions bark through the
 * physical commander and raise the team's alert state. The physical commander is the leader of the
 * squad tagged "Commander", and its entity id is kept in runtime data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using TriggerActivity = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
	/// <summary>
	/// The standard map-commander for all commanders to be based on.
	/// This class provides overrideable methods that act like AI-decisions of when commander
	/// will populate the world with additional agents and in which detection states. Further
	/// this class also provides all other existing methods of an AITeamComander.
	/// </summary>
	public abstract class AnAIMapCommander : AnAITeamCommander
	{
		#region TurnEventFunctions

		/// <summary>
		/// This is a handle that holds only the name; the action itself sits in
		/// mTurnEventFunctions, so scheduled events store nothing but a string and a round.
		/// </summary>
		protected class TurnEventFunction
		{
			public string Name { get; }

			public TurnEventFunction(string name)
			{
				Name = name;
			}
		}

		/// <summary>
		/// Dictionary.Add throws on a duplicate name, so each name can be registered only once per
		/// commander instance.
		/// </summary>
		protected TurnEventFunction RegisterTurnEventFunction(string name, Action action)
		{
			// The name-to-action table is an ordinary field, while pending events live in runtime
			// data. A name must therefore be registered before any event naming it comes due, or
			// the lookup in UpdateTurnEvents throws.
			mTurnEventFunctions.Add(name, action);
			return new TurnEventFunction(name);
		}

		protected void AddTurnEvent(int turnDelta, TurnEventFunction function)
		{
			// The target is relative to the last round UpdateTurnEvents processed. For example,
			// with CurrentRound 5 and a delta of 2, the event fires on the first update that sees
			// round 7 or later. A delta of 0 or less fires on the next new round.
			int turn = mRuntimeData.CurrentRound + turnDelta;
			mRuntimeData.TurnEvents.Add(new AnAIMapCommanderRuntimeDataComponent.TurnEventData { Function = function.Name, TargetRound = turn });
		}

		private void UpdateTurnEvents(int currentRound)
		{
			// We only update once every round
			if (currentRound == mRuntimeData.CurrentRound)
			{ return; }

			mRuntimeData.CurrentRound = currentRound;

			// Count is read again on each pass. An event added by a running action is therefore
			// checked in this same loop, and it runs now if its target round has already been
			// reached.
			for (int i = 0; i < mRuntimeData.TurnEvents.Count; i++)
			{
				AnAIMapCommanderRuntimeDataComponent.TurnEventData turnEvent = mRuntimeData.TurnEvents[i];
				if (turnEvent.TargetRound <= mRuntimeData.CurrentRound)
				{ mTurnEventFunctions[turnEvent.Function](); }
			}

			// NOTE: Could also be done immediately while iterating over them, doesn't really count
			mRuntimeData.TurnEvents.RemoveAll(turnEvent => turnEvent.TargetRound <= currentRound);
		}

		#endregion // ~TurnEventFunctions

		#region TrackedEntities

		/// <summary>
		/// States are reference objects, so a state returned from the tracker reflects later
		/// OnAgentAdded and OnAgentDied updates.
		/// </summary>
		protected class EntityState
		{
			public Entity Entity;
			public bool HasSpawned;
			public bool IsAlive;
		}

		/// <summary>
		/// This static sentinel, with every flag false, is handed out for any lookup that misses,
		/// so untracked entities read as not spawned and not alive.
		/// </summary>
		private static readonly EntityState sNotTrackedEntityState = new EntityState
		{
			Entity = null,
			HasSpawned = false,
			IsAlive = false
		};

		protected class EntityTracker
		{
			public EntityTracker(AnAIMapCommanderRuntimeDataComponent.EntityTrackerData entityTrackerData)
			{
				mEntityTrackerData = entityTrackerData;
				// Template entries restored from data start with HasSpawned and IsAlive false
				// until OnAgentAdded sees a matching agent. Tracked agents are not rebuilt here;
				// OnAgentAdded restores them when their entity id appears in TrackedAIAgents.
				InitializeFromData();
			}

			private void InitializeFromData()
			{
				foreach (int gameLogicId in mEntityTrackerData.TrackedGameLogicIds)
				{ Track(gameLogicId); }
			}

			/// <summary>
			/// Shortcut to get the status for a tracked unit.
			/// </summary>
			/// <param name="id">id of the unit's character item</param>
			public EntityState this[int id] {
				get
				{
					EntityState state;
					// A miss logs an error and returns the shared sentinel instead of throwing.
					if (mTrackedTemplateIds.TryGetValue(id, out state))
					{ return state; }

					Logger.Debug.Error($"{GetType().Name}: Entity with id '{GameLogicIDs.GetShortPropertyName(id)}' isn't tracked by the commander");
					return sNotTrackedEntityState;
				}
			}

			/// <summary>
			/// Shortcut to get the status for a tracked unit.
			/// </summary>
			/// <param name="agent">the agent</param>
			public EntityState this[IAIAgent agent]
			{
				get
				{
					EntityState state;
					if (mTrackedAgents.TryGetValue(agent, out state))
					{ return state; }

					Logger.Debug.Error($"{GetType().Name}: {agent.Entity} isn't tracked by the commander");
					return sNotTrackedEntityState;
				}
			}

			internal void OnAgentDied(IAIAgent agent)
			{
				foreach (KeyValuePair<int, EntityState> kvp in mTrackedTemplateIds)
				{
					// One agent can match several template ids, and every matching entry is marked
					// dead. HasSpawned stays true, which IsPhysicalCommanderDead relies on.
					if (agent.Is(kvp.Key))
					{ kvp.Value.IsAlive = false; }
				}

				EntityState agentState;
				if (mTrackedAgents.TryGetValue(agent, out agentState))
				{ agentState.IsAlive = false; }
			}

			public void Track(int gamelogicId)
			{
				if (!mTrackedTemplateIds.ContainsKey(gamelogicId))
				{
					mTrackedTemplateIds.Add(gamelogicId, new EntityState());
					mEntityTrackerData.TrackedGameLogicIds.Add(gamelogicId);
				}
			}

			public void Track(IAIAgent agent)
			{
				if (!mTrackedAgents.ContainsKey(agent))
				{
					// A directly tracked agent already exists, so HasSpawned is true and IsAlive
					// comes from the entity's current death flag.
					mTrackedAgents.Add(agent, new EntityState { Entity = agent.Entity, HasSpawned = true, IsAlive = !agent.Entity.IsAgentDead() });
					// The entity id is saved so that OnAgentAdded can track the agent again after
					// a load.
					mEntityTrackerData.TrackedAIAgents.Add(agent.Entity.Id);
				}
			}

			internal void OnAgentAdded(IAIAgent agent)
			{
				// Check templates
				foreach (KeyValuePair<int, EntityState> kvp in mTrackedTemplateIds)
				{
					if (agent.Is(kvp.Key))
					{
						// A matching template takes the entity of the latest agent added, and that
						// agent counts as alive.
						kvp.Value.HasSpawned = true;
						kvp.Value.IsAlive = true;
						kvp.Value.Entity = agent.Entity;
					}
				}

				// Check agents
				if (!mTrackedAgents.ContainsKey(agent) &&
					 mEntityTrackerData.TrackedAIAgents.Contains(agent.Entity.Id))
				{
					// Agents are tracked again only when their id was saved earlier, so other
					// agents added to the team are not tracked automatically.
					Track(agent);
				}
			}

			private readonly AnAIMapCommanderRuntimeDataComponent.EntityTrackerData mEntityTrackerData;
			/// <summary>
			/// The templates we track directly via the template-id.
			/// We NEED only the id.
			/// </summary>
			private readonly Dictionary<int, EntityState> mTrackedTemplateIds = new Dictionary<int, EntityState>();
			/// <summary>
			/// Nicer to read and understand ... indirectly tracked via 
			/// </summary>
			private readonly Dictionary<IAIAgent, EntityState> mTrackedAgents = new Dictionary<IAIAgent, EntityState>();
		}

		/// <summary>
		/// Gets whether the entity for the specified id is tracked and still alive.
		/// </summary>
		protected bool IsAlive(int gamelogicId) => TrackedEntities[gamelogicId].IsAlive;

		#endregion // ~TrackedEntities

		#region Reactions

		private readonly Dictionary<AIAgentRuntimeDataHint, List<Action<IAIAgent>>> mInformationReactions = new Dictionary<AIAgentRuntimeDataHint, List<Action<IAIAgent>>>();
		private readonly Dictionary<string, List<Action>> mMessageReactions = new Dictionary<string, List<Action>>();

		/// <summary>
		/// Actions are appended, so subscribing the same action twice makes it run twice per event.
		/// </summary>
		private void SubscribeTo(AIAgentRuntimeDataHint hint, params Action<IAIAgent>[] actions)
		{
			List<Action<IAIAgent>> functions;
			if (!mInformationReactions.TryGetValue(hint, out functions))
			{
				functions = new List<Action<IAIAgent>>();
				mInformationReactions.Add(hint, functions);
			}
			functions.AddRange(actions);
		}

		/// <summary>
		/// This reverses the arguments so that one action can be attached to several hints.
		/// </summary>
		private void SubscribeTo(Action<IAIAgent> action, params AIAgentRuntimeDataHint[] hints)
		{
			foreach (AIAgentRuntimeDataHint hint in hints)
			{
				SubscribeTo(hint, action);
			}
		}

		protected void SubscribeTo(string message, params Action[] actions)
		{
			List<Action> functions;
			if (!mMessageReactions.TryGetValue(message, out functions))
			{
				functions = new List<Action>();
				mMessageReactions.Add(message, functions);
			}
			functions.AddRange(actions);
		}

		/// <summary>
		/// This reverses the arguments so that one action can be attached to several messages.
		/// </summary>
		protected void SubscribeTo(Action action, params string[] messages)
		{
			foreach (string message in messages)
			{
				SubscribeTo(message, action);
			}
		}

		private void SubscribeToEvents()
		{
			// InformationReactions:
			SubscribeTo(AIAgentRuntimeDataHint.GLOBAL_NOISE, ReactToNoise);
			// Barks are subscribed before the state setters, so for each hint the bark runs first.
			// GLOBAL_NOISE, for example, runs ReactToNoise and then SetTeamToSuspiciousState.
			SubscribeTo(AIAgentRuntimeDataHint.SMOKE, ReactToSmoke);
			SubscribeTo(AIAgentRuntimeDataHint.CUTFENCE, ReactToCutFence);
			SubscribeTo(AIAgentRuntimeDataHint.CORPSE_SPOTTED, ReactToCorpseSpotted);
			SubscribeTo(AIAgentRuntimeDataHint.SNITCHED_TO, ReactToSnitchedTo);
			SubscribeTo(AIAgentRuntimeDataHint.DAMAGE_TAKEN, ReactToDamageTaken);
			SubscribeTo(AIAgentRuntimeDataHint.BLISS, ReactToBliss);
			SubscribeTo(AIAgentRuntimeDataHint.EXPLOSION, ReactToExplosion);
			SubscribeTo(AIAgentRuntimeDataHint.ENEMY_SPOTTED, ReactToEnemySpotted);

			SubscribeTo(SetTeamToSuspiciousState,
						AIAgentRuntimeDataHint.GLOBAL_NOISE,
						AIAgentRuntimeDataHint.CUTFENCE);

			SubscribeTo(SetTeamToAlarmedState,
						AIAgentRuntimeDataHint.CORPSE_SPOTTED,
						AIAgentRuntimeDataHint.SNITCHED_TO,
						AIAgentRuntimeDataHint.DAMAGE_TAKEN,
						AIAgentRuntimeDataHint.BLISS,
						AIAgentRuntimeDataHint.EXPLOSION,
						AIAgentRuntimeDataHint.ENEMY_SPOTTED,
						AIAgentRuntimeDataHint.SMOKE);
		}

		#region ReactionBarks
		/// <summary>
		/// A bark plays only when the NoDetectionBarks status value is below 1 (0 when it is
		/// absent) and the tracked physical commander is alive. The container is fetched lazily in
		/// case InitLoadedOrNewGame has not run yet.
		/// </summary>
		private void CommanderReactionBark(string bark)
		{
			if (mGameworldStatusValues == null)
			{ mGameworldStatusValues = GameworldInstance.EnvironmentEntity.GetComponent<StatusValueContainer>(); }

			// Only work when not dead, else it's rather awkward
			if (mGameworldStatusValues.GetByIdOrReturnDefault(GameLogicIDs.GameworldStatusValues.NoDetectionBarks, 0) < 1 && IsPhysicalCommanderAlive())
			{ CommanderExtensions.TriggerDialogActivity(this, GetPhysicalCommander(), bark); }
		}

		private void ReactToNoise(IAIAgent aiAgent) => CommanderReactionBark("[level]/EnemyGenerics/Commander/ReactToNoise");
		private void ReactToSmoke(IAIAgent aiAgent) => CommanderReactionBark("[level]/EnemyGenerics/Commander/ReactToSmoke");
		private void ReactToCutFence(IAIAgent aiAgent) => CommanderReactionBark("[level]/EnemyGenerics/Commander/ReactToCutFence");
		private void ReactToCorpseSpotted(IAIAgent aiAgent) => CommanderReactionBark("[level]/EnemyGenerics/Commander/ReactToCorpseSpotted");
		private void ReactToSnitchedTo(IAIAgent aiAgent) => CommanderReactionBark("[level]/EnemyGenerics/Commander/ReactToSnitchedTo");
		private void ReactToDamageTaken(IAIAgent aiAgent) => CommanderReactionBark("[level]/EnemyGenerics/Commander/ReactToDamageTaken");
		private void ReactToBliss(IAIAgent aiAgent) => CommanderReactionBark("[level]/EnemyGenerics/Commander/ReactToBliss");
		private void ReactToExplosion(IAIAgent aiAgent) => CommanderReactionBark("[level]/EnemyGenerics/Commander/ReactToExplosion");
		private void ReactToEnemySpotted(IAIAgent aiAgent) => CommanderReactionBark("[level]/EnemyGenerics/Commander/ReactToEnemySpotted");

		#endregion // ~ReactionBarks

		#endregion // ~Reactions

		#region AWSServerTeamCommander

		protected AnAIMapCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
			: base(aiTeam, gameworldInstance, randomNumberGenerator)
		{
			mRuntimeData = GetRuntimeData<AnAIMapCommanderRuntimeDataComponent>();
			// The tracker is built from saved runtime data before subscriptions are set up. The
			// tables filled by SubscribeToEvents are plain fields, so the constructor fills them
			// again on every load.
			TrackedEntities = new EntityTracker(mRuntimeData.EntityTracker);

			SubscribeToEvents();
		}

		public override void OnCommandAssumed()
		{
		}

		public override void OnAgentAdded(IAIAgent aiAgent)
		{
			TrackedEntities.OnAgentAdded(aiAgent);

			// A matching saved id has priority, so after a load the same entity becomes the
			// commander again without a squad check.
			if (mRuntimeData.CommanderAgent == aiAgent.Entity.Id)
			{
				// In case the game was saved and restored, the commander agent reference is lost and needs to be restored from the runtime data
				mCommanderAgent = aiAgent;
			}
			else if (aiAgent.AISquad.SquadID == mCommanderSquad.Name &&
					 aiAgent.IsSquadLeader())
			{
				// Otherwise the leader of a squad whose id equals the Commander tag name becomes
				// the commander; its id is saved and it is tracked directly.
				mCommanderAgent = aiAgent;
				mRuntimeData.CommanderAgent = mCommanderAgent.Entity.Id;
				TrackedEntities.Track(mCommanderAgent);
			}
		}

		public override void OnAgentDied(IAIAgent deadAgent)
		{
			TrackedEntities.OnAgentDied(deadAgent);
		}

		public override void OnAgentRemoved(IAIAgent aiAgent)
		{
		}

		protected override void OnFirstUpdate()
		{
		}

		public override void InitLoadedOrNewGame()
		{
			mGameworldStatusValues = GameworldInstance.EnvironmentEntity.GetComponent<StatusValueContainer>();
		}

		protected override void OnUpdate(int currentRound)
		{
			UpdateTurnEvents(currentRound);
		}

		public override void OnInformationRelayed(IAIAgent agent)
		{
			// Only the hint of the first returned event is dispatched, and any further events in
			// the list get no reaction here.
			IReadOnlyList<AIAgentRuntimeDataEvent> mostImportantEvents = agent.GetMostImportantEventsSinceLastReport();

			if (!mostImportantEvents.Any())
			{
				Logger.Default.Error($"{nameof(AnAITeamCommander)}, {nameof(OnInformationRelayed)}: Empty eventlist received!");
				return;
			}

			AIAgentRuntimeDataHint hint = mostImportantEvents.First().DataHint;
			List<Action<IAIAgent>> informationReactions;
			if (mInformationReactions.TryGetValue(hint, out informationReactions))
			{
				foreach (var informationReaction in informationReactions)
				{
					informationReaction(agent);
				}
			}
		}

		public override void OnMessageReceived(string message)
		{
			if (string.IsNullOrEmpty(message))
			{
				Logger.Default.Error($"{nameof(AnAITeamCommander)}, {nameof(OnMessageReceived)}: Empty/Null message received!");
				return;
			}

			List<Action> messageReactions;
			if (mMessageReactions.TryGetValue(message, out messageReactions))
			{
				foreach (Action messageReaction in messageReactions)
				{
					// A null entry in the list is skipped instead of throwing.
					messageReaction?.Invoke();
				}
			}
		}

		protected void TrackPhysicalCommander()
		{
			// Only the first squad carrying the Commander tag is used; if there is none, the
			// commander becomes null.
			mCommanderAgent = AITeam.GetSquadsWithAnyTag(mCommanderSquad).FirstOrDefault()?.SquadLeader;
			if (mCommanderAgent != null)
			{
				mRuntimeData.CommanderAgent = mCommanderAgent.Entity.Id;
				TrackedEntities.Track(mCommanderAgent);
			}
			else
			{
				// -1 is stored so that a stale id from an earlier commander cannot match in
				// OnAgentAdded.
				mRuntimeData.CommanderAgent = -1;
			}
		}

		protected AreaOfInterestWrapper GetPhysicalCommanderArea() => this.GetClosestAreaOfInterest(mCommanderAgent);

		protected bool IsPhysicalCommanderPresent() => mCommanderAgent != null;

		/// <summary>
		/// This is not the opposite of IsPhysicalCommanderDead: with no commander agent, both
		/// return false.
		/// </summary>
		protected bool IsPhysicalCommanderAlive() => IsPhysicalCommanderPresent() && TrackedEntities[mCommanderAgent].IsAlive;

		/// <summary>
		/// Checks if the commander is dead. Returns true only if the commander has spawned and is dead.
		/// </summary>
		/// <returns>True if commander spawned and is dead, false otherwise.</returns>
		protected bool IsPhysicalCommanderDead() => mCommanderAgent != null && TrackedEntities[mCommanderAgent].HasSpawned && !TrackedEntities[mCommanderAgent].IsAlive;

		protected Entity GetPhysicalCommander() => mCommanderAgent?.Entity;

		#endregion

		#region StatusValueExtensions

		protected void SetGameworldStatusValue(int statusValueId, int value)
		{
			// The change goes through the activity system with a context that holds the status id
			// and the value, instead of writing to the container directly.
			var activityContext = new TriggerActivityContext(new Dictionary<string, float>(), new Dictionary<string, string>());
			activityContext.AddNumber(TriggerActivity.ContextEntries.StatusValueId, statusValueId);
			activityContext.AddNumber(TriggerActivity.ContextEntries.Value, value);

			GameworldInstance.ActivitySystem.TryRunActivity(GameLogicIDs.TriggerActivities.SetGameworldStatusValue,
															activityContext,
															GameworldInstance.EnvironmentEntity,
															IntVector2D.InvalidVector,
															null,
															null);
		}

		protected int GetGameworldStatusValue(int statusValueID)
		{
			if (mGameworldStatusValues == null)
			{ mGameworldStatusValues = GameworldInstance.EnvironmentEntity.GetComponent<StatusValueContainer>(); }
			// This returns 0 when the id has no entry.
			return (int)mGameworldStatusValues.GetByIdOrReturnDefault(statusValueID, 0);
		}
		#endregion

		#region Fields
		protected readonly EntityTracker TrackedEntities;
		private readonly AnAIMapCommanderRuntimeDataComponent mRuntimeData;

		/// <summary>
		/// The squad of the physical commander that we're also tracking hopefully throughout the whole level
		/// </summary>
		private readonly Tag mCommanderSquad = new Tag("Commander", "SquadTags");
		/// <summary>
		/// Actions cannot be saved, so only their names go into runtime data, and this table has to
		/// be filled again through RegisterTurnEventFunction.
		/// </summary>
		private readonly Dictionary<string, Action> mTurnEventFunctions = new Dictionary<string, Action>();
		private IAIAgent mCommanderAgent;

		/// <summary>
		/// Can be null use GetComponent if needed
		/// <see cref="GetGameworldStatusValue(int)" />
		/// </summary>
		protected StatusValueContainer mGameworldStatusValues;
		#endregion
	}
}
