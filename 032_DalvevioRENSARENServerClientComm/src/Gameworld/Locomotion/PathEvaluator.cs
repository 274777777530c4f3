/*
 * Walks an entity along a computed path one entry at a time. Each step moves the entity on the
 * grid, updates concealment, runs detection, publishes a MovingEvent and adds the step to an
 * EvaluatedPath for visualization. Movement state is shared through the entity's
 * MovementComponent: the walk sets IsMoving and clears StopMovement first, and a StopMovement set
 * during a step ends the walk after that step. Action costs are subtracted inside the loop, at the
 * step where an interruption is seen or at the last entry. MoveEntity is the single-step
 * primitive, also called directly by LocomotionSystem.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.EntityStateChange;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
	public class PathEvaluator : AnEventPublisher, IPathEvaluator
	{
		/// <summary>
		/// Alternative-route entries record no visualizations of their own, so they share this
		/// empty array.
		/// </summary>
		private static readonly IEnumerable<IdentifiableVisualization> sNoAdditionalVisualizations =
			new IdentifiableVisualization[0];

		private readonly IActivitySystem mActivitySystem;
		private readonly IDetectionSystem mDetectionSystem;
		private readonly IConcealmentSystem mConcealmentSystem;
		private readonly IRuntimeGrid mGameGrid;
		private readonly IMovementCostSubtractor mMovementCostSubtractor;
		private readonly ITileTriggerController mTileTriggerController;
		private readonly IVisualizationItemFactoryProvider mVisualizationItemFactoryProvider;
		private readonly IVisualizationPublisher mVisualizationPublisher;

		public PathEvaluator(IRuntimeGrid runtimeGrid,
			IDetectionSystem detectionSystem,
			IConcealmentSystem concealmentSystem,
			IVisualizationPublisher publisher,
			IMovementCostSubtractor movementCostSubtractor,
			ITileTriggerController tileTriggerController,
			IVisualizationItemFactoryProvider visualizationItemFactoryProvider,
			IActivitySystem activitySystem)
		{
			mVisualizationItemFactoryProvider = visualizationItemFactoryProvider;
			mActivitySystem = activitySystem;
			mGameGrid = runtimeGrid;
			mDetectionSystem = detectionSystem;
			mConcealmentSystem = concealmentSystem;
			mMovementCostSubtractor = movementCostSubtractor;
			mTileTriggerController = tileTriggerController;
			mVisualizationPublisher = publisher;
		}

		public EvaluatedPath EvaluatePath(Entity entity, IPathResult path, out bool pathWasInterrupted)
		{
			pathWasInterrupted = false;
			EvaluatedPathBuilder evaluatedPathBuilder = new EvaluatedPathBuilder(entity);
			// A null or empty path yields an empty evaluated path and leaves the MovementComponent
			// untouched.
			if (path == null || (path.Entries.Length == 0))
			{
				return evaluatedPathBuilder.BuildPath();
			}
			evaluatedPathBuilder.WithLocomotionParameters(path.Parameters);

			MovementComponent movementComponent = entity.GetComponent<MovementComponent>();
			if (movementComponent != null)
			{
				movementComponent.IsMoving = true;
				movementComponent.StopMovement = false;
				movementComponent.LocomotionParameters = path.Parameters;
			}

			evaluatedPathBuilder.WithIsAllowedToModifyOverrides(
				CalculateIsAllowedToModifyOverrides(entity));
			// The previous cell and each entry's link are used together to detect an alternative
			// route.
			IRuntimeGridCell previousCell = mGameGrid[path.Entries[0].Position];

			ConcealmentComponent concealmentComponent = entity.GetComponent<ConcealmentComponent>();

			// Height at the root is taken once, before any step, and used for every line-of-sight
			// check.
			EntityHeight entityHeightAtRoot = entity.GetEntityHeightAtRoot();
			for (int currentIndex = 0; currentIndex < path.Entries.Length; currentIndex++)
			{
				PathResultEntry entry = path.Entries[currentIndex];

				IRuntimeGridCell newCell = mGameGrid[entry.Position];
				// The first entry is walked even if its cell is blocked; the walk stops at a
				// blocked later cell or once the entity is dead, despawned or unconscious, for
				// instance after an earlier step.
				if ((currentIndex > 0 && newCell.IsBlocked) ||
					entity.IsAgentDeadOrDespawned() ||
					entity.IsAgentUnconscious())
				{
					break;
				}

				// Properties come from the link's cell when the entry has a link, otherwise from
				// the grid cell at the entry's position.
				EvaluatedPathPosition.EvaluatedProperties evaluatedProperties = EvaluatePositionProperties(
					entry.Link != null ? entry.Link.Cell : mGameGrid[entry.Position],
					entry.Link,
					entityHeightAtRoot
					);

				// jump through alternative route && publish visualization 
				IRuntimeGridCell alternativeRouteCell =
					mGameGrid.CheckAlternativeRoute(previousCell, entry.Link);
				// The extra entry goes in before the real step, with an empty perception result,
				// at the alternative cell's world position but the current entry's cell height.
				if (alternativeRouteCell != null)
				{
					// path seems to be the link, we need to compute the next cell and use this as position of the alt route for visuzalization
					Vector2D altRoutePosition = mGameGrid.MapToWorldCoordinates(alternativeRouteCell.Position);
					evaluatedPathBuilder.Add(alternativeRouteCell.Position,
						new Vector3D(altRoutePosition.X, evaluatedProperties.CellHeight, altRoutePosition.Y),
						PerceptionResult.Empty, sNoAdditionalVisualizations, evaluatedProperties,
						GetVisibilityStateOverride(movementComponent,
							entity.GetComponent<AlwaysVisibleComponent>()));
				}

				List<IdentifiableVisualization> additionalVisualizations;
				DetectionSystem.DetectionEntityMovedResult moveResult;
				// Visualizations published during the step by the move, detection, events or a
				// jump activity are collected and attached to this position.
				using (VisualizationUnitCollector collector = new VisualizationUnitCollector(
						mVisualizationPublisher))
				{
					// Moving first means concealment, detection and event handlers all see the new
					// position.
					MoveEntity(entity, entry.Position);

					// The next entry's link, or null on the last step, feeds the height-traversal
					// concealment check.
					IRuntimeGridLink nextMovementType = null;
					if (currentIndex < path.Entries.Length - 1)
					{
						nextMovementType = path.Entries[currentIndex + 1].Link;
					}

					if (concealmentComponent != null)
					{
						// Concealment is lost on such a traversal or while temporarily disabled;
						// otherwise any pending change is applied once and cleared.
						if (mConcealmentSystem.IsConcealmentAbilityLostWhileHeightTraversal(mGameGrid,
							mGameGrid[entry.Position],
							entry.Link, nextMovementType) || concealmentComponent.TemporarilyDisabled)
						{
							concealmentComponent.HasConcealmentAbility = false;
						}
						else
						{
							if (concealmentComponent.HasConcealmentAbilityChange.HasValue)
							{
								concealmentComponent.HasConcealmentAbility =
									concealmentComponent.HasConcealmentAbilityChange.Value;
								concealmentComponent.HasConcealmentAbilityChange = null;
							}
						}
					}

					moveResult = mDetectionSystem.OnEntityMoved(entity);
					// A jump-down step sets the MovingEvent's last argument to false, as does the
					// first step.
					bool shouldTriggerJumpDown = ShouldTriggerJumpDown(path, entry, evaluatedProperties);
					MovingEvent movingEvent = new MovingEvent(entity, entry.Position, path.Parameters,
						currentIndex > 0 && !shouldTriggerJumpDown);
					Publish(movingEvent);

					// Read after detection and the event, so reactions in this step can stop the
					// walk.
					pathWasInterrupted = movementComponent != null && movementComponent.StopMovement;
					// Costs go up to the index of the last step walked. Example: six entries
					// stopped at index 2 pass 2; an uninterrupted walk passes 5.
					if (pathWasInterrupted || currentIndex == path.Entries.Length - 1)
					{
						mMovementCostSubtractor.SubtractCostsFromPath(entity,
							entity.GetActionCostEvaluator(),
							path, currentIndex);
					}

					if (shouldTriggerJumpDown)
					{
						// Runs the parameters' jump-down activity aimed at the link's cell
						// position.
						mActivitySystem.RunActivity(path.Parameters.JumpDownActivity,
							NullTriggerActivityContext.Instance, entity,
							entry.Link.Cell.Position, null, null, 0);
					}

					additionalVisualizations = collector.FetchResult().Visualizations;
				}
				// Recorded after the step, so death, despawn or shock caused by it shows here.
				evaluatedProperties.IsDead = entity.IsAgentDeadOrDespawnedOrInShock();
				Vector2D newCellPosition = mGameGrid.MapToWorldCoordinates(entry.Position);
				evaluatedPathBuilder.Add(entry.Position,
					new Vector3D(newCellPosition.X, evaluatedProperties.CellHeight, newCellPosition.Y),
					moveResult.Result,
					additionalVisualizations,
					evaluatedProperties,
					GetVisibilityStateOverride(movementComponent,
						entity.GetComponent<AlwaysVisibleComponent>()));

				if (movementComponent != null)
				{
					// Cleared once recorded, so a visibility override lasts for a single step.
					movementComponent.VisibilityState = null;
				}

				if (pathWasInterrupted)
				{
					break;
				}

				// Skipped on a break, as previousCell is no longer needed.
				previousCell = newCell;
			}
			// Reset however the loop ended.
			if (movementComponent != null)
			{
				movementComponent.IsMoving = false;
				movementComponent.StopMovement = false;
			}
			if (concealmentComponent != null)
			{
				// A pending concealment change is applied at the end unless concealment is
				// temporarily disabled.
				if (concealmentComponent.HasConcealmentAbilityChange.HasValue && !concealmentComponent.TemporarilyDisabled)
				{
					concealmentComponent.HasConcealmentAbility =
						concealmentComponent.HasConcealmentAbilityChange.Value;
					concealmentComponent.HasConcealmentAbilityChange = null;
				}
				Logger.Default.Info(string.Format("EndMovement: {0} at {1}", concealmentComponent.HasConcealmentAbility, entity.GetAgentGridPosition()));
			}

			return evaluatedPathBuilder.BuildPath();
		}

		/// <summary>
		/// AlwaysVisibleComponent forces NormalMove; otherwise the component's VisibilityState, or
		/// null without a component.
		/// </summary>
		private static MovementVisibilityState? GetVisibilityStateOverride(MovementComponent movementComponent,
			AlwaysVisibleComponent alwaysVisibleComponent)
		{
			if (alwaysVisibleComponent != null)
			{
				return MovementVisibilityState.NormalMove;
			}
			return movementComponent?.VisibilityState;
		}

		/// <summary>
		/// False when the entity has a CarriedEntityComponent whose Entity is set; true otherwise.
		/// </summary>
		private static bool CalculateIsAllowedToModifyOverrides(Entity entity)
		{
			bool isAllowedToModifyOverrides = true;

			CarriedEntityComponent carryingComponent;
			if (entity.TryGetComponent(out carryingComponent))
			{
				if (carryingComponent.Entity != null)
				{
					isAllowedToModifyOverrides = false;
				}
			}

			return isAllowedToModifyOverrides;
		}

		/// <summary>
		/// Only linked entries qualify whose HeightConquerType has a threshold in the parameters'
		/// lookup table.
		/// </summary>
		public static bool ShouldTriggerJumpDown(IPathResult path, PathResultEntry entry,
			EvaluatedPathPosition.EvaluatedProperties evaluatedProperties)
		{
			float jumpDownThreshold;
			if (entry.Link != null &&
				path.Parameters.JumpDownLookUpTable.TryGetValue(evaluatedProperties.HeightConquerType,
					out jumpDownThreshold) &&
				IsJumpingDown(entry.Link.FromCell.Height, evaluatedProperties.LinkHeight,
					evaluatedProperties.CellHeight, jumpDownThreshold))
			{
				return true;
			}
			return false;
		}

		public void MoveEntity(Entity entity, IntVector2D targetPosition, bool includeVisuals = true)
		{
			IPositionComponent positionComponent = entity.GetComponent<IPositionComponent>();
			// Order: position component, optional visuals, grid, audio parameter, then tile
			// triggers, which see the updated grid.
			positionComponent.Update(targetPosition, true);

			if (includeVisuals)
			{
				mVisualizationItemFactoryProvider.VisualizationItemFactory.PushVisualPosition(entity,
					targetPosition);
				mVisualizationItemFactoryProvider.VisualizationItemFactory.PublishRotateToDirection(entity,
					positionComponent.ViewDirection);
			}
			mGameGrid.Update(entity);
			IRuntimeGridCell targetCell = mGameGrid[targetPosition];
			// The audio parameter is published even when includeVisuals is false.
			mVisualizationItemFactoryProvider.VisualizationItemFactory.PublishSetGameobjectAudioParameter(
				entity,
				AudioParameters.tails, targetCell.AudioEnvironment);

			mTileTriggerController.OnEntityPositionUpdate(entity, targetPosition);
		}

		public static EvaluatedPathPosition.EvaluatedProperties EvaluatePositionProperties(
			IRuntimeGridCell cell, IRuntimeGridLink linkToCell, EntityHeight entityHeightAtRoot)
		{
			// A null cell counts as height 0 and adds no link data; straight links mount at the
			// link height, all others at the cell height.
			float cellHeight = cell == null ? 0 : cell.Height;
			float mountedHeight = (linkToCell != null && linkToCell.Direction.IsStraight())
				? linkToCell.Height
				: cellHeight;

			HeightConquerType heightConquerType = linkToCell != null
				? linkToCell.HeightConquerType
				: HeightConquerType.Default;

			EvaluatedPathPosition.EvaluatedProperties evaluatedProperties =
				new EvaluatedPathPosition.EvaluatedProperties(mountedHeight, cellHeight,
					heightConquerType);
			if (cell != null)
			{
				foreach (IRuntimeGridLink link in cell.Links.All)
				{
					// Each link of the cell is recorded together with whether it blocks line of
					// sight at head level for this entity height.
					CellLoSBlockingType cellLoSBlockingType = LineOfSightEvaluatorHeight
						.IsBlockingHead(link, entityHeightAtRoot)
						? CellLoSBlockingType.IsBlocking
						: CellLoSBlockingType.IsNotBlocking;
					evaluatedProperties.AddLink(link.Direction, cellLoSBlockingType, link.ConcealmentType,
						link.CoverType);
				}
			}
			return evaluatedProperties;
		}

		private static bool IsJumpingDown(float currentHeight, float linkHeight, float futureHeight,
			float jumpDownThreshold)
		{
			// Example with threshold 1.5: going from 3 to 1 is a drop of 2, so true. Going from 1
			// over a link at 3 to 1 is also true through the link height.
			if (currentHeight - futureHeight >= jumpDownThreshold || linkHeight - futureHeight >= jumpDownThreshold)
			{
				return true;
			}
			return false;
		}
	}
}
