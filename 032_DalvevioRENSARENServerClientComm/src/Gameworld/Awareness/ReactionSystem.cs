/*
 * Turns perception into reaction activities run through the gameworld's activity system: state
 * changes of watched entities, detection changes, noises and visual occurrences are mapped to
 * reactions chosen by team relationship. Each reaction is either run at once or stored as a
 * ReactionContext in a queue. The queue is drained when a skill was executed or a battle becomes
 * ready for a turn. Visualizations produced while reacting are collected and published between a
 * camera snapshot push and pop. No context is created until BattleReadyForTurnEvent activates the
 * system. Once-per-target visual reactions are recorded on each source's VisualReactionComponent
 * and cleared when the gameworld instance is about to be disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Events;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Awareness
{
	public class ReactionSystem : AnEventPublisher, IReactionSystem, IEventListener<StateChangeEvent>, IEventListener<PreGameworldInstanceDisposedEvent>, IEventListener<SkillWasExecutedEvent>, IEventListener<DetectionUpdateEvent>, IEventListener<BattleReadyForTurnEvent>
	{
		readonly EntitySystem mEntitySystem;
		readonly IGameworldInstance mGameworldInstance;
		readonly TeamInfoComponent mTeamInfoComponent;
		readonly Queue<ReactionContext> mReactionQueue = new Queue<ReactionContext>();

		Entity mCameraSourceEntity;
		bool mIsSystemActive;
		
		/// <summary>
		/// Read from the configuration once, when the type is initialised, and shared by all
		/// instances.
		/// </summary>
		static bool InfoLogging { get; } = Configurations.Instance.ReactionSystem.InfoLogging;

		public ReactionSystem(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			mGameworldInstance = gameworldInstance;
			mEntitySystem = entitySystem;
			// Fetched once here; GetReactions uses it for every source–target relationship lookup.
			mTeamInfoComponent = gameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
		}

		public void On(PreGameworldInstanceDisposedEvent eventData)
		{
			// Drops spotted markers from player agents and forgets executed once-per-target
			// reactions, so those reactions can fire again afterwards.
			foreach (var entity in mEntitySystem.GetEntitiesWithComponent<IsPlayerAgentComponent>())
			{
				mEntitySystem.RemoveComponents<SpottedComponent>(entity);
			}
			foreach (var vrcEntry in mEntitySystem.GetEntitiesAndComponent<VisualReactionComponent>())
			{
				vrcEntry.Value.OneTimeReactionsExecuted.Clear();
			}
		}
		
		public void On(SkillWasExecutedEvent eventData)
		{
			PurgeQueue();
		}

		public void On(StateChangeEvent eventData)
		{
			if (eventData.Entity == null)
			{
				return;
			}

			// Only these four state component types can trigger reactions; any other state change
			// is ignored.
			if (eventData.Component is AwarenessStateComponent == false
				&& eventData.Component is HealthStateComponent == false
				&& eventData.Component is ConsciousnessStateComponent == false
				&& eventData.Component is InteractiveObjectStateComponent == false)
			{
				return;
			}

			// The entities are enumerated up front: the reactions below may change the queried set.
			foreach (var reactingEntity in mEntitySystem.Query(e => e != mGameworldInstance.EnvironmentEntity && e.HasComponent<IPositionComponent>() && e.HasComponent<VisualReactionComponent>()
			                                                        && e.HasComponent<DetectionComponent>() && e.GetComponent<DetectionComponent>().VisibleAgentsNear.Contains(eventData.Entity)).ToArray())
			{
				// Each state component type maps to one visual occurrence, and only entities that
				// currently see the changed entity nearby react.
				if (eventData.Component is AwarenessStateComponent)
				{
					Update(reactingEntity, eventData.Entity, VisualOccurence.AwarenessChange);
				}
				else if (eventData.Component is HealthStateComponent)
				{
					Update(reactingEntity, eventData.Entity, VisualOccurence.HealthChange);
				}
				else if (eventData.Component is ConsciousnessStateComponent)
				{
					Update(reactingEntity, eventData.Entity, VisualOccurence.ConsciousnessChange);
				}
				else if (eventData.Component is InteractiveObjectStateComponent)
				{
					Update(reactingEntity, eventData.Entity, VisualOccurence.InteractiveObjectStateChange);
				}
			}
		}

		/// <summary>
		/// A null context, which callers get when a reaction was invalid, inactive or its condition
		/// failed, simply yields false.
		/// </summary>
		public bool ReactToContext(ReactionContext context)
		{
			if (context == null)
			{
				return false;
			}
			
			var result = React(context);
			if (result != null && result.SkillWasSuccessful && InfoLogging)
			{
				Logger.Debug.Info($"ReactionSystem.ReactToContext(): {result.Source} reacts to {result.Target}, {context.Name}");
			}
				
			// Returns true only when the activity ran and reported a successful skill.
			return result != null && result.SkillWasSuccessful;
		}

		public bool IsAtLeastSuspicious(Entity entity)
		{
			return IsAtLeast(entity, GameLogicIDs.States.AwarenessSuspicious);
		}

		public bool IsAtLeastAlarmed(Entity entity)
		{
			return IsAtLeast(entity, GameLogicIDs.States.AwarenessAlarmed);
		}

		public bool IsAtLeastPacified(Entity entity)
		{
			return IsAtLeast(entity, GameLogicIDs.States.AwarenessPacified);
		}

		/// <summary>
		/// Compares the positions of the two current awareness states in each component's state
		/// order. For example, index 3 against index 1 with minStateDifference 1 gives 3 &gt;= 2,
		/// true; with a difference of 3 it gives 3 &gt;= 4, false. Missing components or states
		/// give false.
		/// </summary>
		public bool IsEntityMoreAwareThen(Entity entity, Entity other, int minStateDifference = 1)
		{
			var awarenessState = entity.GetComponent<AwarenessStateComponent>();
			var otherAwarenessState = other.GetComponent<AwarenessStateComponent>();

			if (awarenessState == null || awarenessState.CurrentState == null || otherAwarenessState == null || otherAwarenessState.CurrentState == null)
			{
				return false;
			}

			return awarenessState.GetIndexByState(awarenessState.CurrentState.Id) >= (otherAwarenessState.GetIndexByState(otherAwarenessState.CurrentState.Id) + minStateDifference);
		}
		
		public void On(DetectionUpdateEvent eventData)
		{
			if (eventData.PerceptionResult == null)
			{
				return;
			}

			VisualizationUnit reactionVisualization;

			// Reactions run inside the collector's scope; its result is fetched before disposal
			// and published after it.
			using (var collector = new VisualizationUnitCollector(mGameworldInstance))
			{
				var changed = false;
				foreach (var changes in eventData.PerceptionResult.Changes)
				{
					var source = changes.Entity;
					// A source without a position also ends processing of all remaining changes in
					// this result.
					if (source.HasComponent<IPositionComponent>() == false)
					{
						break;
					}

					foreach (var target in changes.AppearingAgentsNear)
					{
						changed |= Update(source, target, VisualOccurence.AppearingNear);
					}

					foreach (var target in changes.DisappearingAgents)
					{
						changed |= Update(source, target, VisualOccurence.Disappearing);
					}

					foreach (var target in changes.AppearingAgentsFar)
					{
						changed |= Update(source, target, VisualOccurence.AppearingFar);
					}
				}
			
				reactionVisualization = collector.FetchResult();
			}

			PublishReactionVisualizations(reactionVisualization);
		}

		public void SetCameraSourceEntity(Entity source)
		{
			// Only the first non-null entity is kept; later calls leave it unchanged.
			if (mCameraSourceEntity == null)
			{
				mCameraSourceEntity = source;
			}
		}
		
		/// <summary>
		/// Returns true only if at least one reaction ran instantly and succeeded; queued reactions
		/// count as false here.
		/// </summary>
		public bool TryReactToNoise(Entity hearingEntity, HearingComponent hearingComponent, NoiseData noiseData)
		{
			var result = false;
			if (hearingEntity.TryGetComponent<NoiseReactionComponent>(out var noiseReactionComponent))
			{
				var reactions = noiseReactionComponent.GetReaction(noiseData);
				if (reactions != null)
				{
					foreach (var reaction in reactions)
					{
						result |= ReactToNoise(hearingEntity, noiseData, reaction);
					}
				}
			}

			return result;
		}
		
		public bool ReactToVisual(Entity source, Entity target, VisualReaction visualReaction)
		{
			var context = CreateVisualContext(source, target, visualReaction);

			// Instant reactions run immediately; all others are queued and report false even if
			// they later succeed.
			if (visualReaction.ReactInstant)
			{
				return ReactToContext(context);
			}
			
			// A null context, which means the reaction was invalid, the system inactive or the
			// condition unmet, is not queued.
			if (context != null)
			{
				mReactionQueue.Enqueue(context);
			}
			return false;
		}
		
		public void On(BattleReadyForTurnEvent eventData)
		{
			// Must be set before queuing, otherwise CreateContext returns null and no initial
			// reaction is created.
			mIsSystemActive = true;
			
			// Queues near-appearance reactions for agents each detecting entity already sees, then
			// runs them all in one collected pass.
			mEntitySystem.ExecuteForComponent<IPositionComponent, DetectionComponent>(QueueInitialReactions);
			PurgeQueue();
		}
		
		ReactionContext CreateVisualContext(Entity source, Entity target, VisualReaction reaction)
		{
			if (!IsReactionValid(source, target, reaction))
			{
				return null;
			}
			
			// For once-per-target reactions, recording the target is passed as BeforeReaction, so
			// it happens when the reaction is attempted, whether or not it succeeds.
			return CreateContext(reaction.Condition, reaction.Activity, source, target.GetAgentGridPosition(), target, reaction.Name, reaction.ReactOncePerTarget ? () => AddToOneTimeVisualReactions(source, target, reaction) : null);
		}

		void AddToOneTimeVisualReactions(Entity source, Entity target, VisualReaction reaction)
		{
			if (!source.TryGetComponent<VisualReactionComponent>(out var visualReactionComponent))
			{
				Logger.Default.Error($"{nameof(ReactionSystem)}.{nameof(AddToOneTimeVisualReactions)}(source: {source}, target: {target}, reaction: {reaction}): Couldn't add one time reaction because {nameof(VisualReactionComponent)} doesn't exist on source");
				return;
			}
			
			// The set of already-reacted targets is created the first time each reaction is
			// recorded.
			if (!visualReactionComponent.OneTimeReactionsExecuted.TryGetValue(reaction, out var executed))
			{
				executed = new HashSet<Entity>();
				visualReactionComponent.OneTimeReactionsExecuted[reaction] = executed;
			}
			
			executed.Add(target);
		}
		
		ActivityEvaluationResult React(ReactionContext context)
		{
			// Runs before the activity, so the once-per-target record holds even if the activity
			// then fails.
			context.BeforeReaction?.Invoke();
			
			// Contexts carrying a condition go through the condition-aware run call; others run
			// with parameters only.
			if (context.Condition != null)
			{
				return mGameworldInstance.ActivitySystem.TryRunActivityWithParametersAndCondition(context.Parameters, context.Condition, context.Activity);
			}

			return mGameworldInstance.ActivitySystem.TryRunActivityWithParameters(context.Parameters, context.Activity);
		}

		bool UpdateVisualReactions(Entity source, Entity target, VisualReactionComponent visualReactionComponent, VisualOccurence occurence)
		{
			var reactions = GetReactions(source, target, visualReactionComponent, occurence);

			var reacted = false;

			foreach (var reaction in reactions)
			{
				reacted |= ReactToVisual(source, target, reaction);
			}

			return reacted;
		}

		List<VisualReaction> GetReactions(Entity source, Entity target, VisualReactionComponent visualReactionComponent, VisualOccurence occurence)
		{
			// The relationship between source and target, together with the occurrence, selects
			// the reaction list.
			var relationship = mTeamInfoComponent.RelationshipTo(source, target);
			return visualReactionComponent.GetReactions(relationship, occurence);
		}

		bool Update(Entity source, Entity target, VisualOccurence occurence)
		{
			if (!source.TryGetComponent<VisualReactionComponent>(out var visualReactionComponent))
			{
				return false;
			}
			
			return UpdateVisualReactions(source, target, visualReactionComponent, occurence);
		}

		ReactionContext CreateContext(ICondition<ActivityParameters> condition, Activity activity, Entity reactingEntity, IntVector2D position, Entity target, string name, Action beforeReaction = null)
		{
			// Callers treat the null returned here as no reaction.
			if (!mIsSystemActive)
			{
				return null;
			}
			
			if (activity == null)
			{
				return null;
			}

			var parameters = mGameworldInstance.ActivitySystem.CreateParametersWithExecutingEntity(activity, reactingEntity, position, NullTriggerActivityContext.Instance, ActivityUsage.Run, target);
			// The target is passed as a parameter and, where target workspaces exist, also added
			// to them.
			if (target != null && parameters != null && parameters.TargetWorkspaces != null)
			{
				parameters.TargetWorkspaces.AddTarget(target);
			}
			
			if (condition != null)
			{
				// The condition is evaluated when the context is created; if it is unmet, nothing
				// is run or queued.
				if (condition.IsFulfilledBy(parameters))
				{
					return new ReactionContext(parameters, condition, activity, name, beforeReaction);
				}
				return null;
			}
			
			return new ReactionContext(parameters, null, activity, name, beforeReaction);
		}

		bool ReactToNoise(Entity reactingEntity, NoiseData data, NoiseReaction reaction)
		{
			if (reaction == null || reactingEntity == null)
			{
				return false;
			}

			var reacted = false;
			var isRepeating = false;

			if (reactingEntity.TryGetComponent<HearingComponent>(out var hearingComponent))
			{
				// The repeated activity is handled for every noise, the main activity only for a
				// noise that is not a repeat. On a first noise both may run; on a repeat only the
				// repeated one.
				isRepeating = hearingComponent.IsRepeatingEvent(data);
			}
			
			if (reaction.RepeatedActivity != null)
			{
				var reactionContext = CreateContext(reaction.Condition, reaction.RepeatedActivity, reactingEntity, data.Position, data.NoisyEntity, reaction.Name);

				if (reaction.ReactInstant)
				{
					reacted |= ReactToContext(reactionContext);
				}
				else
				{
					// The context may be null here and is queued anyway; ReactToContext returns
					// false for it when the queue is drained.
					mReactionQueue.Enqueue(reactionContext);
				}
			}
			
			
			if (!isRepeating && reaction.Activity != null)
			{
				var reactionContext = CreateContext(reaction.Condition, reaction.Activity, reactingEntity, data.Position, data.NoisyEntity, reaction.Name);

				if (reaction.ReactInstant)
				{
					reacted |= ReactToContext(reactionContext);
				}
				else
				{
					mReactionQueue.Enqueue(reactionContext);
				}
			}

			return reacted;
		}

		bool IsAtLeast(Entity entity, int awarenessStateId)
		{
			var awarenessState = entity.GetComponent<AwarenessStateComponent>();
			if (awarenessState == null)
			{
				return false;
			}

			return awarenessState.HasMinimumState(awarenessStateId);
		}
		
		void QueueInitialReactions(Entity source, IPositionComponent positionComponent, DetectionComponent detectionComponent)
		{
			if (!source.TryGetComponent<VisualReactionComponent>(out var visualReactionComponent))
			{
				return;
			}
			
			// Agents already visible at battle start are treated as if they had just appeared
			// nearby.
			foreach (var target in detectionComponent.VisibleAgentsNear)
			{
				var reactions = GetReactions(source, target, visualReactionComponent, VisualOccurence.AppearingNear);
				foreach (var reaction in reactions)
				{
					var context = CreateVisualContext(source, target, reaction);
					if (context != null)
					{
						mReactionQueue.Enqueue(context);
					}
				}
			}
		}

		bool IsReactionValid(Entity source, Entity target, VisualReaction reaction)
		{
			if (reaction == null ||  reaction.Activity == null)
			{
				return false;
			}

			// Valid unless the reaction is once-per-target and the source's record for it already
			// contains this target. A missing component or a missing record both count as not yet
			// executed.
			return !reaction.ReactOncePerTarget || !source.TryGetComponent<VisualReactionComponent>(out var visualReactionComponent) || !visualReactionComponent.OneTimeReactionsExecuted.TryGetValue(reaction, out var executed) || !executed.Contains(target);
		}

		void PurgeQueue()
		{
			VisualizationUnit reactionVisualization;

			using (var collector = new VisualizationUnitCollector(mGameworldInstance))
			{
				var changed = false;
				// Draining stops only when Count reaches zero, so any context enqueued during the
				// drain is also run in this pass.
				while (mReactionQueue.Count > 0)
				{
					var reaction = mReactionQueue.Dequeue();
					changed |= ReactToContext(reaction);
				}
				reactionVisualization = collector.FetchResult();
			}

			PublishReactionVisualizations(reactionVisualization);
		}

		void PublishReactionVisualizations(VisualizationUnit reactionVisualization)
		{
			// Publishes nothing when no reaction produced a visualization. Otherwise the reaction
			// visualizations are wrapped between a camera snapshot push and a pop.
			if (reactionVisualization.AnyVisualization)
			{
				IVisualizationItem visualization;

				visualization = mGameworldInstance.VisualizationItemFactory.CreatePushCameraSnapshotVisualizationItem();
				mGameworldInstance.VisualizationPublisher.Publish(new VisualizationSkillEventArgs(Guid.Empty, visualization));
				
				mGameworldInstance.VisualizationPublisher.Publish(reactionVisualization);

				visualization = mGameworldInstance.VisualizationItemFactory.CreatePopCameraSnapshotVisualizationItem(false, new PopCameraSnapshotConfig(), false, 1);
				mGameworldInstance.VisualizationPublisher.Publish(new VisualizationSkillEventArgs(Guid.Empty, visualization));
			}
		}
	}
}
