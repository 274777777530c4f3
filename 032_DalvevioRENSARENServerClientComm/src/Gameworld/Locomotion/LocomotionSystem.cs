/*
 * Plans and carries out grid movement for entities. GetMovementPath checks the target, works out a
 * range from the locomotion parameters and asks the path finder for a route. When truncation is
 * allowed, it retries with a looser cell condition and cuts the route to the reachable area, then
 * stores the parameters on the result. GetCostsForPathTo later prices the path through those
 * stored parameters. MoveEntityOnPath hands the path to the path evaluator, which moves the entity
 * step by step, and then publishes one movement visualization. Range queries go to the entity's
 * action cost evaluator unless a fixed range is set.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Guid;
using RENSAREN.Core.Compatibility.Math;
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
	public class LocomotionSystem : ILocomotionSystem
	{
		/// <summary>
		/// The target check in GetMovementPath wraps this condition in another
		/// NotModificationApplicableCondition, so it tests the negation of it, while the fallback
		/// search passes it as is.
		/// </summary>
		private static readonly IModificationApplicableCondition sDefaultDirectPathModificationCondition =
			new NotModificationApplicableCondition { Inner = new EntityIgnoredForDirectPathCondition() };

		private readonly IGameworldInstance mGameworldInstance;
		private readonly IPathEvaluator mPathEvaluator;
		private readonly IPathFinder mPathFinder;
		private readonly IPathfindingUtilities mUtilities;

		public LocomotionSystem(IPathEvaluator pathEvaluator,
			IPathFinder pathFinder,
			IGameworldInstance gameworldInstance,
			IPathfindingUtilities pathfindingUtilities)
		{
			mGameworldInstance = gameworldInstance;
			mUtilities = pathfindingUtilities;
			mPathEvaluator = pathEvaluator;
			mPathFinder = pathFinder;
		}

		public IPathResult GetMovementPath(Entity entity, IntVector2D targetPosition,
			ILocomotionParameters parameters, bool allowTruncatedPathes = false)
		{
			// Null parameters give Invalid; standing on the target gives Empty, before any grid or
			// range check.
			if (parameters == null)
			{
				return PathResult.Invalid;
			}

			IntVector2D originPosition = entity.GetAgentGridPosition();
			if (originPosition == targetPosition)
			{
				return PathResult.Empty;
			}

			// An off-grid target or a target cell blocked for this entity fails at once, before
			// any search.
			if (!mGameworldInstance.RuntimeGrid.IsPositionOnGrid(targetPosition) ||
				mGameworldInstance.RuntimeGrid[targetPosition].IsBlockedForMovement(entity,
					new NotModificationApplicableCondition { Inner = sDefaultDirectPathModificationCondition }))
			{
				return PathResult.Invalid;
			}

			float availabilityRange;
			if (parameters.UseFixedMovementRange)
			{
				availabilityRange = parameters.FixedMovementRange;
			}
			else
			{
				availabilityRange = GetEffectiveMovementRange(entity, parameters);
			}

			// Worked example: availability 10, multiplier 1.5 and addition 2 give maxRange 17.
			float maxRange = availabilityRange*parameters.EffectiveMovementRangeMultiplier +
							 parameters.EffectiveMovementRangeAddition;
			// The distance gate uses 17 only when truncation is allowed and 10 otherwise, although
			// the search itself always gets maxRange.
			float distanceLimitationForBestGuess = allowTruncatedPathes ? maxRange : availabilityRange;
			float distance = targetPosition.CalculateCustomDistance(originPosition);
			if (!mUtilities.IsDistanceReachable(distance, distanceLimitationForBestGuess))
			{
				return PathResult.Invalid;
			}

			List<IPathCostCalculation> pathCostCalculations = parameters.GetPathCostCalculations(entity,
				mGameworldInstance);
			ICellValidCondition cellValidCondition = parameters.GetCellValidCondition(entity);
			List<IPathCostCalculation> movementRangeCostCalculations = parameters.GetMovementRangeCostCalculations();
			List<ILinkValidCondition> linkValidConditions = parameters.GetLinkValidConditions(entity);
			IPathResult path = mPathFinder.FindPath(originPosition, targetPosition,
				maxRange,
				cellValidCondition,
				pathCostCalculations,
				movementRangeCostCalculations,
				linkValidConditions);

			// The fallback search swaps only the cell condition; costs and link conditions stay
			// the same.
			if (allowTruncatedPathes)
			{
				if (path.IsEmpty())
				{
					// Create a direct connection if no path is found
					path = mPathFinder.FindPath(originPosition, targetPosition,
						maxRange,
						new IsCellFreeForMovementWithModificationCondition(entity,
							sDefaultDirectPathModificationCondition),
						pathCostCalculations,
						movementRangeCostCalculations,
						linkValidConditions);
				}
				// Truncation also applies to paths found by the first search, cutting them to the
				// entity's reachable ranges.
				path = TruncatePath(entity, path, parameters);
			}
			// GetCostsForPathTo and PathEvaluator read these parameters from the result; the early
			// returns above leave them unset.
			path.Parameters = parameters;

			return path;
		}

		public NeededActionsForMovement GetCostsForPathTo(Entity entity, IntVector2D targetPosition,
			IPathResult movementPath)
		{
			// Standing on the target is free even for an empty path, so this check must come
			// before the count check.
			if (entity.GetComponent<IPositionComponent>().GridPosition == targetPosition)
			{
				return NeededActionsForMovement.CreateFree();
			}

			if (movementPath.Count == 0)
			{
				return NeededActionsForMovement.CreateUnreachable();
			}

			// Pricing depends on the Parameters stored by GetMovementPath.
			return movementPath.Parameters.GetActionCosts(entity, movementPath);
		}

		public bool MoveEntityOnPath(Entity entity,
			IntVector2D targetPosition,
			IPathResult path,
			bool updateCrouched = true)
		{
			// Returns false without evaluating or publishing when the entity is already on the
			// target.
			if (entity.GetAgentGridPosition() == targetPosition)
			{
				return false;
			}

			bool pathWasInterrupted;
			// The evaluation moves the entity along the path, so the scan below and the published
			// visualization see the walk already done.
			EvaluatedPath evaluatedPath = mPathEvaluator.EvaluatePath(entity, path, out pathWasInterrupted);
			IEnumerable<IntVector2D> adjacentPositions = targetPosition.CreateAdjacentPositions();

			bool enemyOnPath = false;
			IRuntimeGrid gameGrid = mGameworldInstance.RuntimeGrid;
			// Looks for a living enemy on any on-grid cell next to the target and stops at the
			// first one found.
			foreach (IntVector2D position in adjacentPositions)
			{
				if (gameGrid.IsPositionOnGrid(position))
				{
					List<Entity> entitiesForPosition = gameGrid.GetEntitiesFromPosition(position).ToList();
					// The moving entity itself is excluded, since it may be listed on a
					// neighbouring cell.
					entitiesForPosition.Remove(entity);
					if (entitiesForPosition.Count > 0)
					{
						foreach (Entity entityOnPosition in entitiesForPosition)
						{
							if (entityOnPosition.GetComponent<TeamComponent>() != null)
							{
								// Team info is null when there is no environment entity; it is
								// passed to IsEnemy as is.
								TeamInfoComponent teamInfoComponent =
									mGameworldInstance.EnvironmentEntity?.GetComponent<TeamInfoComponent>();

								if (PathFindingUtilities.IsEnemy(entity, entityOnPosition, teamInfoComponent) &&
									!entityOnPosition.IsAgentDeadOrUnconscious())
								{
									enemyOnPath = true;
									break;
								}
							}
						}
					}
				}
				if (enemyOnPath)
				{
					break;
				}
			}

			// A crouch update that was asked for is kept only when no enemy is adjacent; a false
			// request stays false.
			if (updateCrouched)
			{
				updateCrouched = !enemyOnPath;
			}

			mGameworldInstance.VisualizationPublisher.Publish(new VisualizationSkillEventArgs(
				AGuidProvider.Current.NewGuid(),
				mGameworldInstance.VisualizationItemFactory.CreateMovementVisualizationItem(
					new AgentMovementVisualizationEvent(entity, evaluatedPath, updateCrouched))));

			return pathWasInterrupted;
		}

		public void MoveEntity(Entity entity, IntVector2D targetPosition, bool includeVisuals = true)
		{
			mPathEvaluator.MoveEntity(entity, targetPosition, includeVisuals);
		}

		/// <summary>
		/// Returns 0 when the activity has no MovementPathCalculation pre-calculation.
		/// </summary>
		public float GetEffectiveMovementRange(Entity entity, Activity activity)
		{
			MovementPathCalculation movementPathCalculation = activity.PreCalculation.RetrieveFirst<MovementPathCalculation>();
			if (movementPathCalculation != null)
			{
				return GetEffectiveMovementRange(entity, movementPathCalculation.Parameters);
			}

			return 0;
		}

		public float GetEffectiveMovementRange(Entity entity, ILocomotionParameters locomotionParameters)
		{
			// A fixed range short-circuits; otherwise the entity's action cost evaluator computes
			// the range and receives this system so it can call back into it.
			if (locomotionParameters != null && locomotionParameters.UseFixedMovementRange)
			{
				return locomotionParameters.FixedMovementRange;
			}
			return entity.GetActionCostEvaluator().GetEffectiveMovementRange(entity, locomotionParameters, this);
		}

		/// <summary>
		/// Converts AP to range with the parameters of the activity's movement pre-calculation, or
		/// returns 0 without one.
		/// </summary>
		public float GetMovementRangeFromAp(Entity entity, Activity activity, float ap)
		{
			IActionCostEvaluator actionCostEvaluator = entity.GetActionCostEvaluator();
			MovementPathCalculation movementPathCalculation = activity.PreCalculation.RetrieveFirst<MovementPathCalculation>();
			if (movementPathCalculation != null)
			{
				return actionCostEvaluator.GetMovementRangeFromAp(ap, movementPathCalculation.Parameters);
			}

			return 0f;
		}

		/// <summary>
		/// True only when the entity has a stance state, a desired stance is set and its Id differs
		/// from the current one. Otherwise newStanceId stays -1, and a desired Id below zero also
		/// yields false.
		/// </summary>
		public bool GetDesiredStanceChange(Entity entity, ILocomotionParameters locomotionParameters,
			out int newStanceId)
		{
			newStanceId = -1;
			if (entity == null || locomotionParameters == null)
			{
				return false;
			}
			StanceStateComponent stanceStateComponent;
			if (entity.TryGetComponent(out stanceStateComponent))
			{
				if (locomotionParameters.DesiredStance == null)
				{
					return false;
				}

				if (stanceStateComponent.CurrentState.Id != locomotionParameters.DesiredStance.Id)
				{
					newStanceId = locomotionParameters.DesiredStance.Id;
				}
				if (newStanceId >= 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Keeps the leading entries whose positions lie in the effective movement range and sums
		/// their costs.
		/// </summary>
		private IPathResult TruncatePath(Entity entity, IPathResult path, ILocomotionParameters locomotionParameters)
		{
			float sum = 0;
			List<PathResultEntry> entries = new List<PathResultEntry>();
			ReachableRanges reachableRanges =
				mGameworldInstance.ReachableRangesCalculator.GetReachableRanges(entity, locomotionParameters);

			foreach (PathResultEntry entry in path.Entries)
			{
				if (!reachableRanges.EffectiveMovementRange.Contains(entry.Position))
				{
					break;
				}

				sum += entry.Cost;
				entries.Add(entry);
			}

			// A one-entry prefix counts as no movement. Example: five entries, three in range,
			// gives a new three-entry result; all five in range returns the original.
			if (entries.Count == 1)
			{
				return PathResult.Empty;
			}
			if (entries.Count < path.Entries.Length)
			{
				return new PathResult(entries.ToArray(), sum, true);
			}
			return path;
		}

		/// <summary>
		/// Cuts by accumulated cost. Example: range 5 and costs 2, 2, 2 give a total of 6, which is
		/// more than 5; the first two are kept (sum 4) because the third would reach 6.
		/// </summary>
		public IPathResult TruncatePath(Entity entity, IPathResult path, float truncationRange)
		{
			if (path.MovementCost <= truncationRange)
			{
				return path;
			}
			PathResultEntry[] originalEntries = path.Entries;
			float pathCostSum = 0f;

			// The rounded range is only a capacity hint for the list.
			List<PathResultEntry> entries = new List<PathResultEntry>((int) System.Math.Round(truncationRange));
			foreach (PathResultEntry entry in originalEntries)
			{
				if (pathCostSum + entry.Cost > truncationRange)
				{
					break;
				}

				entries.Add(entry);
				pathCostSum += entry.Cost;
			}

			return new PathResult(entries.ToArray(), pathCostSum, true);
		}
	}
}
