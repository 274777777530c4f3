/*
 * Works out which entities perceive which others on the grid. It recomputes visibility at turn
 * start, when a human-controlled group continues its turn, and on demand for a single moved
 * entity, and it resets that state when a detection component is deactivated or the world is
 * disposed. Update builds the list of detecting entities and the list of detectable ones, then
 * runs each pair once through PairwiseUpdate, which calls DetectionUpdate in both directions.
 * DetectionUpdate combines range limits, concealment, line of sight, view angle and near/far
 * ranges to move each target between the near, far and invisible sets of a DetectionComponent. It
 * records every change in a PerceptionChangesBuilder stamped with mPerceptionUpdateIndex, and the
 * result is published as a DetectionUpdateEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Core.Compatibility.Functional;
using Enumerable = System.Linq.Enumerable;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
	public class DetectionSystem : AnEventPublisher, IDetectionSystem, ITurnPhaseListener, IEventSystemInterest,
		IEventListener<ComponentDeactivatedEvent>, IEventListener, IEventListener<EntityDiedEvent>,
		IEventListener<EntityDespawnedEvent>, IEventListener<PreGameworldInstanceDisposedEvent>
	{
		private readonly IConcealmentSystem mConcealmentSystem;
		private readonly EntitySystem mEntitySystem;
		private readonly IGameworldInstance mGameworldInstance;
		private readonly ILineOfSightEvaluator mLineOfSight;
		private readonly TeamInfoComponent mTeamInfoComponent;
		
		/// <summary>
		/// Counter for perception passes. Update and the deactivation handler give the builder the
		/// value before incrementing it, while DetectionUpdate passes the already incremented field
		/// to the component methods.
		/// </summary>
		private int mPerceptionUpdateIndex;

		public DetectionSystem
		(
			EntitySystem entitySystem,
			ILineOfSightEvaluator lineOfSight,
			IGameworldInstance gameworldInstance,
			IConcealmentSystem concealmentSystem,
			TeamInfoComponent teamInfoComponent
		)
		{
			mEntitySystem = entitySystem;
			mGameworldInstance = gameworldInstance;
			mConcealmentSystem = concealmentSystem;
			mLineOfSight = lineOfSight;
			mTeamInfoComponent = teamInfoComponent;
		}

		public void PrepareStartTurn(StartTurnEvent @event)
		{
		}

		public void StartTurn(StartTurnEvent @event)
		{
			// Full recomputation for every detecting entity. The result rides back on the event.
			@event.PerceptionUpdates = UpdateAllEntities();
		}

		public void ContinueTurn(ContinueTurnEvent @event)
		{
			// Only groups that are not AI-controlled get a recomputation when their turn
			// continues.
			if (!@event.Group.IsAIControlled)
			{
				@event.PerceptionUpdates = UpdateAllEntities();
			}
		}

		public void EndTurn(EndTurnEvent @event)
		{
			// Clears the detection data of every member of the ending group. Members without a
			// DetectionComponent are skipped.
			ClearWhatTeamHasSeen(@event.Group);
		}

		public PerceptionResult UpdatePerception(Entity entity)
		{
			// Unlike UpdateAllEntities, this path does not exclude dead, despawned or environment
			// entities. It only needs a position and a DetectionComponent.
			if (!(entity.HasComponent<IPositionComponent>() && entity.HasComponent<DetectionComponent>()))
			{
				return PerceptionResult.Empty;
			}

			// The single entity is still paired with every detectable entity, and PairwiseUpdate
			// works in both directions, so the targets' views of this entity are refreshed too.
			return Update(new[] {entity});
		}

		public PerceptionResult UpdateAllEntities()
		{
			// Detecting entities must have a DetectionComponent and a position, must not be the
			// environment entity, and must not be dead or despawned.
			var detectingEntities = mEntitySystem.Query(entity =>
				(entity != mGameworldInstance.EnvironmentEntity) &&
				IsActiveEntityWithDetectionComponent(entity) &&
				entity.HasComponent<IPositionComponent>()
			);
			
			return Update(detectingEntities);
		}
		
		private PerceptionResult Update(IEnumerable<Entity> detectingEntities)
		{ 
			var detectingEntityDescriptions =
				detectingEntities
				.Select(e => new {
					Entity = e, DetectionComponent = mEntitySystem.GetComponent<DetectionComponent>(e), 
					GridPosition = mEntitySystem.GetComponent<IPositionComponent>(e).GridPosition})
				.ToArray();
			
			// A detectable entity may have no DetectionComponent. Its DetectionComponent is then
			// null, and PairwiseUpdate skips that direction.
			var detectableEntityDescriptions =
				mEntitySystem.Query(entity => (entity != mGameworldInstance.EnvironmentEntity) &&
					entity.HasComponent<CanBeDetectedComponent>() && entity.HasComponent<IPositionComponent>())
				.Select(e => new {
					Entity = e, DetectionComponent = e.GetComponent<DetectionComponent>(),
					GridPosition = mEntitySystem.GetComponent<IPositionComponent>(e).GridPosition})
				.ToArray();

			var perceptionChangesBuilder = new PerceptionChangesBuilder(mPerceptionUpdateIndex++);
			// Holds pair keys for this pass. Both key orders are checked because PairwiseUpdate
			// already handles both directions, so B→A is skipped once A→B has run.
			var entityPairsChecked = new HashSet<ulong>();
			
			for (var sourceI = 0; sourceI < detectingEntityDescriptions.Length; ++sourceI)
			{
				var detectingEntityDescription = detectingEntityDescriptions[sourceI];
				perceptionChangesBuilder.WithEntity(detectingEntityDescription.Entity, detectingEntityDescription.DetectionComponent);
				
				for (var targetI = 0; targetI < detectableEntityDescriptions.Length; ++targetI)
				{
					var targetEntityDescription = detectableEntityDescriptions[targetI];
					
					if (detectingEntityDescription.Entity == targetEntityDescription.Entity)
					{
						continue;
					}

					var hash = HashFromPair(detectingEntityDescription.Entity, targetEntityDescription.Entity);
					var reverseHash = HashFromPair(targetEntityDescription.Entity, detectingEntityDescription.Entity);
						
					if (entityPairsChecked.Contains(hash) || entityPairsChecked.Contains(reverseHash))
					{
						continue;
					}
						
					entityPairsChecked.Add(hash);
					
					PairwiseUpdate(detectingEntityDescription.Entity, targetEntityDescription.Entity,
						detectingEntityDescription.DetectionComponent, targetEntityDescription.DetectionComponent,
						perceptionChangesBuilder);
				}
				
				// Snapshot of entities this detector saw in earlier passes. These are revisited
				// even if they have dropped out of the detectable list, so that they get removed.
				// The copy matters because DetectionUpdate adds to and removes from this
				// collection.
				var visibleEntities = detectingEntityDescription.DetectionComponent.TheoreticallyVisibleEntities.ToArray();
				
				for (var cachedI = 0; cachedI < visibleEntities.Length; ++cachedI)
				{
					var visibleEntity = visibleEntities[cachedI];
					var hash = HashFromPair(detectingEntityDescription.Entity, visibleEntity);
					var reverseHash = HashFromPair(visibleEntity, detectingEntityDescription.Entity);
						
					if (entityPairsChecked.Contains(hash) || entityPairsChecked.Contains(reverseHash))
					{
						continue;
					}
						
					entityPairsChecked.Add(hash);

					// A revisited entity without CanBeDetectedComponent falls into the else branch
					// of DetectionUpdate and is removed. A null component on it skips the reverse
					// direction.
					PairwiseUpdate(detectingEntityDescription.Entity, visibleEntity,
						detectingEntityDescription.DetectionComponent, visibleEntity.GetComponent<DetectionComponent>(),
						perceptionChangesBuilder);
				}
			}
			var changes = perceptionChangesBuilder.Build();
			return PublishPerceptionChanges(changes);
		}

		/// <summary>
		/// Packs the first id into the upper 32 bits and the second into the lower 32 bits. For
		/// example, ids 3 and 5 give 0x0000000300000005, while 5 and 3 give 0x0000000500000003. The
		/// keys are distinct as long as ids fit in 32 bits.
		/// </summary>
		private ulong HashFromPair(Entity a, Entity b)
		{
			return ((ulong)a.Id << 32) | (ulong)b.Id;
		}

		public struct DetectionEntityMovedResult
		{
			public PerceptionResult Result;
		}

		public DetectionEntityMovedResult OnEntityMoved(Entity entity)
		{
			var result = UpdatePerception(entity);

			return new DetectionEntityMovedResult
			{
				Result = result
			};
		}

		/// <summary>
		/// A target on the source's own tile always counts as inside the angle.
		/// </summary>
		public bool IsInActiveDetectionAngle(Entity sourceEntity, ILineOfSightResult lineOfSightResult)
		{
			if (lineOfSightResult.TargetPosition == sourceEntity.GetAgentGridPosition())
			{
				return true;
			}
			
			// The status defaults to -1, and any non-positive angle means there is no angle
			// restriction. Otherwise at least one of the line-of-sight source positions, which may
			// be side-step tiles, must see the target within the angle around the view direction.
			var angle = sourceEntity.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.VisualDetectionActiveAngle, -1f); 
			if (angle > 0) {
				bool sourcePositionsInViewAngle = false;
				foreach (var position in lineOfSightResult.SourcePositions)
				{
					if (mLineOfSight.IsInViewAngle(position, lineOfSightResult.TargetPosition, 
						sourceEntity.GetAgentViewDirection(), (int)angle))
					{
						sourcePositionsInViewAngle = true;
						break;
					}
				}

				if (!sourcePositionsInViewAngle)
				{
					return false;
				}
			}

			return true;
		}
		
		/// <summary>
		/// Concealment is checked first, and line of sight is then tested with an unlimited view
		/// range. Squad sight uses this to share sightings beyond normal range.
		/// </summary>
		public bool DetectsEntityWithSideSteppingAndMaxViewRange(Entity source, Entity target)
		{
			bool isConcealed = mConcealmentSystem.IsConcealed(target, source);
			
			return (!isConcealed && mLineOfSight.EntitySeesEntityWithSideSteppingDetailedAndViewRange(source, target, int.MaxValue).IsSatisfied);
		}
		
		/// <summary>
		/// Returns true for the two tiles beside the source, across its rounded view direction,
		/// provided the position lies at a custom distance below 2. For example, a source at (5,5)
		/// facing (0,1) matches (4,5) and (6,5).
		/// </summary>
		public bool IsLeftOrRightOfPosition(Entity sourceEntity, IntVector2D position)
		{
			if (sourceEntity.GetAgentGridPosition().CalculateCustomDistance(position) < 2f)
			{
				var direction = sourceEntity.GetAgentViewDirection().Normalize().RoundToIntVector2D();
				var myPos = sourceEntity.GetAgentGridPosition();
				var posToCheck = position;
				
				if (direction.X == 0)
				{
					if (direction.Y == 1 || direction.Y == -1) // N or S
					{
						// W tile or E tile
						IntVector2D first = new IntVector2D(myPos.X - 1, myPos.Y);
						IntVector2D second = new IntVector2D(myPos.X + 1, myPos.Y);
						
						if (posToCheck == first || posToCheck == second)
						{
							return true;
						}
					}
				}
				
				// When X is -1, this branch applies for any Y. Diagonal directions with X of -1
				// therefore also test the tiles directly above and below, in addition to their
				// diagonal pair.
				if (direction.X == -1 || ((direction.X == 1) && direction.Y == 0))
				{
					IntVector2D first = new IntVector2D(myPos.X, myPos.Y + 1);
					IntVector2D second = new IntVector2D(myPos.X, myPos.Y - 1);
					
					if (posToCheck == first || posToCheck == second)
					{
						return true;
					}
				}
				
				if ((direction.X == -1 && direction.Y == -1) || (direction.X == 1 && direction.Y == 1)) // NE(-1,-1) or SW(1,1)
				{
					IntVector2D first = new IntVector2D(myPos.X + 1, myPos.Y - 1);
					IntVector2D second = new IntVector2D(myPos.X - 1, myPos.Y + 1);
					
					if (posToCheck == first || posToCheck == second)
					{
						return true;
					}
				}
				
				if ((direction.X == 1 && direction.Y == -1) || (direction.X == -1 && direction.Y == 1)) // SE(1,-1) or NW(-1,1)
				{
					IntVector2D first = new IntVector2D(myPos.X + 1, myPos.Y + 1);
					IntVector2D second = new IntVector2D(myPos.X - 1, myPos.Y - 1);
					
					if (posToCheck == first || posToCheck == second)
					{
						return true;
					}
				}
			}
			
			return false;
		}

		public void On(ComponentDeactivatedEvent eventData)
		{
			// On deactivation, every agent in the near set is reported as disappearing and
			// recorded as invisible before Reset. The loop reads VisibleAgentsNear, so Reset must
			// come after it.
			if (eventData.Component is DetectionComponent)
			{
				var changesBuilder = new PerceptionChangesBuilder(mPerceptionUpdateIndex++);

				var detectionComponent = (DetectionComponent) eventData.Component;
				changesBuilder.WithEntity(eventData.Entity, detectionComponent);
				foreach (var visibleAgent in detectionComponent.VisibleAgentsNear)
				{
					Publish(new EntityDisappearingEvent(eventData.Entity, visibleAgent));
					changesBuilder.AddInvisibleAgent(eventData.Entity, visibleAgent);
				}

				detectionComponent.Reset();
				var result = PublishPerceptionChanges(changesBuilder.Build());
				// Besides the DetectionUpdateEvent, the result is pushed directly to the
				// visualization publisher, since no turn event carries it back.
				mGameworldInstance.VisualizationPublisher.Publish(mGameworldInstance.VisualizationItemFactory.CreateDetectionSystemUpdateItem(result));
			}
		}

		public void On(EntityDespawnedEvent eventData)
		{
		}

		public void On(EntityDiedEvent eventData)
		{
		}

		public void On(PreGameworldInstanceDisposedEvent eventData)
		{
			// ToArray materializes the query before any component is reset.
			foreach (var detectionComponentDescription in
				mEntitySystem
					.Query(entity => entity != mGameworldInstance.EnvironmentEntity && entity.HasComponent<DetectionComponent>())
					.Select(e => new {Entity = e, DetectionComponent = mEntitySystem.GetComponent<DetectionComponent>(e)}).ToArray())
			{
				detectionComponentDescription.DetectionComponent.Reset();
			}
		}

		/// <summary>
		/// Shared empty set returned when an entity has no FieldOfViewComponent. It is shared, so
		/// callers must not add to it.
		/// </summary>
		public static readonly HashSet<Entity> sEmptyEntities = new HashSet<Entity>();
		
		private PerceptionResult PublishPerceptionChanges(PerceptionChanges[] changes)
		{
			var result = new PerceptionResult(changes);

			// The collector's scope spans the publish, so visualization items produced by
			// listeners of the DetectionUpdateEvent end up in result.Visualization.
			using (var visualizationItemCollector = new VisualizationItemCollector(mGameworldInstance))
			{
				Publish(new DetectionUpdateEvent {PerceptionResult = result});

				result.Visualization = visualizationItemCollector.FetchVisualizationQueue();
			}

			return result;
		}
		
		private void ClearWhatTeamHasSeen(IEntityGroup team)
		{
			foreach (var entity in team)
			{
				var detectionComponent = entity.GetComponent<DetectionComponent>();

				if (detectionComponent != null)
				{
					detectionComponent.ClearData();
				}
			}
		}

		private void PairwiseUpdate(Entity source, Entity target, DetectionComponent sourceDetectionComponent, 
			DetectionComponent targetDetectionComponent, PerceptionChangesBuilder builder)
		{
			// Each direction registers its entity with the builder before evaluating it. An entity
			// without a DetectionComponent is only perceived, never perceiving.
			if (sourceDetectionComponent != null)
			{
				builder.WithEntity(source, sourceDetectionComponent);

				DetectionUpdate(source, sourceDetectionComponent, builder, target);
			}

			if (targetDetectionComponent != null)
			{
				builder.WithEntity(target, targetDetectionComponent);

				DetectionUpdate(target, targetDetectionComponent, builder, source);
			}
		}
		
		private bool IsActiveEntityWithDetectionComponent(Entity entity)
		{
			return (entity.HasComponent<DetectionComponent>() && !entity.IsAgentDeadOrDespawned());
		}
		
		private bool GetLineOfSightToEntityWithSideStepping(Entity source, Entity target, out ILineOfSightResult lineOfSightResult)
		{
			// The range limit and concealment short-circuit before the costly line-of-sight query.
			// In that case the out value is null, which callers guard against with the preceding
			// && condition.
			bool targetIsNotInRange = !IsInDetectionRangeLimit(source, target);
			bool targetIsConcealed = mConcealmentSystem.IsConcealed(target, source);

			if (targetIsNotInRange || targetIsConcealed)
			{
				lineOfSightResult = null;
				return false;
			}

			lineOfSightResult = mLineOfSight.EntitySeesEntityWithSideSteppingDetailed(source, target);
			return (lineOfSightResult != null);
		}
		
		/// <summary>
		/// Propagates a change in one member's sighting to teammates with a SquadSightComponent.
		/// Teammates that are the target, lack a DetectionComponent or already see the target
		/// directly are left alone.
		/// </summary>
		private void UpdateSquadSightEntitiesOfTeam(Entity source, Entity visibleTarget, bool detected)
		{
			TeamComponent teamComponent;

			if (!source.TryGetComponent(out teamComponent))
			{
				return;
			}

			foreach (var sameTeamEntity in teamComponent.Team.Members)
			{
				DetectionComponent detectionComponent;
				
				if (visibleTarget == sameTeamEntity 
				    || !sameTeamEntity.TryGetComponent(out detectionComponent) 
				    || !sameTeamEntity.HasComponent<SquadSightComponent>() 
				    || detectionComponent.VisibleAgentsNearWithoutSquadSight.Contains(visibleTarget))
				{
					continue;
				}
				
				if (detected)
				{
					// On detection, a teammate gains a squad-sight entry only if it could see the
					// target at unlimited range.
					if (DetectsEntityWithSideSteppingAndMaxViewRange(sameTeamEntity, visibleTarget))
					{
						detectionComponent.AddSquadSightAgent(visibleTarget);
					}
				}
				else
				{
					// On loss while the team still sees the target, the entry is dropped only if
					// the teammate itself can no longer see it at unlimited range.
					if (visibleTarget.IsSeenByTeamOf(sameTeamEntity, true))
					{
						if (!DetectsEntityWithSideSteppingAndMaxViewRange(sameTeamEntity, visibleTarget))
						{
							detectionComponent.RemoveSquadSightAgent(visibleTarget);
						}
					}
					else
					{
						// On loss while the team no longer sees it, the entry is removed. If that
						// removal happened and the teammate has real in-range line of sight, the
						// target is promoted to its directly visible near set.
						if (detectionComponent.RemoveSquadSightAgent(visibleTarget))
						{
							ILineOfSightResult lineOfSightResult;
							bool lineOfSightExists = GetLineOfSightToEntityWithSideStepping(sameTeamEntity, visibleTarget, out lineOfSightResult) 
							                         && lineOfSightResult.IsSatisfied;

							if (lineOfSightExists)
							{
								detectionComponent.AddVisibleAgentNear(visibleTarget);
							}
						}
					}
				}
			}
		}
		
		private void DetectionUpdate(Entity sourceEntity, DetectionComponent sourceDetectionComponent, 
			PerceptionChangesBuilder perceptionChangesBuilder, Entity targetEntity)
		{
			ILineOfSightResult lineOfSightResult = LineOfSightResult.Invalid;
				
			bool lineOfSightExists = false;

			bool entityChangedVisibility = false;
			
			bool inspectOutOfSight = false;
			
			if (targetEntity.HasComponent<CanBeDetectedComponent>())
			{
				// Visible requires CanBeDetectedComponent, passing the range limit and
				// concealment, satisfied line of sight, and no UndetectableComponent.
				lineOfSightExists = GetLineOfSightToEntityWithSideStepping(sourceEntity, targetEntity, 
					out lineOfSightResult) && lineOfSightResult.IsSatisfied && 
				                    !targetEntity.HasComponent<UndetectableComponent>();

				// An entity on a tile beside the source counts as seen even when the test above
				// failed, including for concealment or UndetectableComponent. Both positions must
				// be valid. inspectOutOfSight then bypasses the view-angle check.
				if (!lineOfSightExists && targetEntity.GetAgentGridPosition() != IntVector2D.InvalidVector 
				    && sourceEntity.GetAgentGridPosition() != IntVector2D.InvalidVector
				    && IsLeftOrRightOfPosition(sourceEntity, targetEntity.GetAgentGridPosition()))
				{
					lineOfSightExists = true;
					inspectOutOfSight = true;
				}
				
			}

			if (lineOfSightExists)
			{
				sourceDetectionComponent.AddTheoreticallyVisibleAgent(targetEntity);
				
				var isOnlyInPartialIdentificationRange = IsOnlyInPartialIdentificationRange(sourceEntity, targetEntity);

				bool isInActiveDetectionAngle = inspectOutOfSight || IsInActiveDetectionAngle(sourceEntity, lineOfSightResult);
				
				// A target already in the near set stays near for as long as line of sight holds,
				// even outside the angle or in far range. A new target must be inside the angle
				// and not only in partial range.
				if (!(sourceDetectionComponent.VisibleAgentsNear.Contains(targetEntity) || (isInActiveDetectionAngle && !isOnlyInPartialIdentificationRange)))
				{
					lineOfSightExists = false;
				}
				else
				{
					// The counts before and after show whether the target really entered the near
					// set. The appearing event and squad-sight update fire only on that growth.
					var visibleAgentsNear = sourceDetectionComponent.VisibleAgentsNear.Count();
					
					perceptionChangesBuilder.AddVisibleAgentNear(sourceEntity, targetEntity);
					sourceDetectionComponent.AddVisibleAgentNear(sourceEntity, targetEntity, mPerceptionUpdateIndex);
					
					sourceDetectionComponent.RemoveVisibleAgentFar(targetEntity, true, mPerceptionUpdateIndex);
					
					if (sourceDetectionComponent.VisibleAgentsNear.Count() > visibleAgentsNear)
					{
						Publish(new EntityAppearingEvent(sourceEntity, targetEntity));
						entityChangedVisibility = true;
					}
				}				

				// The target is seen but not near, yet lies in the angle and in far range, so it
				// is recorded as partially detected. Concealment is rechecked because the
				// side-tile fallback skipped it.
				if (!lineOfSightExists && isOnlyInPartialIdentificationRange && isInActiveDetectionAngle)
				{  // We did not detect but partially detected
					if (!mConcealmentSystem.IsConcealed(targetEntity, sourceEntity))
					{
						perceptionChangesBuilder.AddVisibleAgentFar(sourceEntity, targetEntity);
						sourceDetectionComponent.AddVisibleAgentFar(targetEntity, mPerceptionUpdateIndex);
					}
				}
			}
			else
			{
				// Without line of sight, the target leaves every set. The builder records it as
				// invisible even if it was never visible, but the disappearing event fires only if
				// the near set shrank.
				sourceDetectionComponent.RemoveTheoreticallyVisibleAgents(targetEntity);
				sourceDetectionComponent.RemoveVisibleAgentFar(targetEntity, false, mPerceptionUpdateIndex);
				
				var visibleAgentsNear = sourceDetectionComponent.VisibleAgentsNear.Count();
				perceptionChangesBuilder.AddInvisibleAgent(sourceEntity, targetEntity);
				sourceDetectionComponent.RemoveVisibleAgentNear(sourceEntity, targetEntity, mPerceptionUpdateIndex);
				if (sourceDetectionComponent.VisibleAgentsNear.Count() < visibleAgentsNear)
				{
					Publish(new EntityDisappearingEvent(sourceEntity, targetEntity));
					entityChangedVisibility = true;
				}
			}

			if (entityChangedVisibility)
			{
				// Passes the final line-of-sight state, so a target demoted to far counts as not
				// detected.
				UpdateSquadSightEntitiesOfTeam(sourceEntity, targetEntity, detected: lineOfSightExists);
			}
		}

		private static bool IsOnlyInPartialIdentificationRange(Entity sourceEntity, Entity targetEntity)
		{
			var distance =
				sourceEntity.GetAgentGridPosition().CalculateCustomDistance(targetEntity.GetAgentGridPosition());
			var viewRange = sourceEntity.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.VisualFarDetectionRange, 0f);
			var specifierRange =
				sourceEntity.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.VisualNearDetectionRange, 0f);
			
			// Needs the near range below the far range. Both default to 0 when the status is
			// absent, which makes this return false.
			if (!(specifierRange < viewRange))
			{
				return false;
			}

			// True when near < distance <= far. For example, with near 3 and far 8, distance 5
			// gives true, while distance 3 or 9 gives false.
			var min = distance > specifierRange;
			var max = distance <= viewRange;
			return min && max;
		}

		private static bool IsInDetectionRangeLimit(Entity sourceEntity, Entity targetEntity)
		{
			LimitSourceDetectionRangeComponent component;

			// Targets without a range limit, or without tile visibility data, are never excluded
			// by this test.
			if (!targetEntity.TryGetComponent(out component))
			{
				return true;
			}

			var squaredRange = component.Range * component.Range;

			var sourcePosition = sourceEntity.GetAgentGridPosition();
			var targetPosition = targetEntity.GetAgentGridPosition();

			TileVisibilityComponent visibility;

			if (!targetEntity.TryGetComponent(out visibility))
			{
				return true;
			}

			// The target passes if any of its visibility tiles, offset from the target's position,
			// lies within Range of the source. Distances are compared squared, so Range 3 accepts
			// values up to 9.
			foreach (var position in visibility.Visibilities)
			{
				var distance = (targetPosition + (IntVector2D) position.RelativePosition - sourcePosition).SquaredAbs();

				if (distance <= squaredRange)
				{
					return true;
				}
			}

			return false;
		}

		private HashSet<Entity> GetVisibleFieldOfViewAgents(Entity source)
		{
			FieldOfViewComponent fieldOfViewComponent;

			if (source.TryGetComponent(out fieldOfViewComponent))
			{
				return fieldOfViewComponent.VisibleAgents;
			}

			return sEmptyEntities;
		}

		public HashSet<Entity> GetTeamFieldOfView(Entity source)
		{
			// Builds a fresh union of FieldOfViewComponent.VisibleAgents across all team members,
			// so the shared empty set is never exposed. A source without a team yields an empty
			// set.
			var set = new HashSet<Entity>();
			TeamComponent teamComponent;

			if (source.TryGetComponent(out teamComponent))
			{
				foreach (var member in teamComponent.Team.Members) {
					set.AddMany(GetVisibleFieldOfViewAgents(member));
				}
			}

			return set;
		}
	}
}
