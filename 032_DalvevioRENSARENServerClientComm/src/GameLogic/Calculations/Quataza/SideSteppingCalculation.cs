/*
 * Builds a side-stepping result for the source entity. The config flags are turned into a target
 * cell, a 3D look-at point and one of three result variants: trajectory-based, aimed at a target
 * entity, or aimed at a position. When applied, the result takes the side-step direction from the
 * trajectory or from a line-of-sight query, and turns the source's view toward the look-at point.
 * It also adds or removes the IsSideSteppingComponent, and for AI-controlled sources checks
 * whether a player-team member can see the side step. Fields filled in ApplyLogicStateChanges are
 * read later by CreateVisualizationItem, so the logic phase has to run first.
 */
using System.Linq;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	[System.Serializable]
	public class SideSteppingConfig
	{
		public bool UseOriginalTargetPosition { get; set; }
		public bool UseSpecificLookAtPosition { get; set; }
		public bool UseTargetEntity { get; set; }
		public bool UseTrajectorySideStepping { get; set; }
		public bool IsAiming { get; set; }
		public bool UseExplicitSideStepExit { get; set; }
	}

	public class SideSteppingCalculation : ASharedEntityCalculation
	{
		/// <summary>
		/// IsOverwatch is passed unchanged into every result variant and from there into the
		/// visualization.
		/// </summary>
		public bool IsOverwatch;
		private bool mForceNewSideStepping;

		/// <summary>
		/// SideSteppingConfig is dereferenced with no null check, both here and in the result, so
		/// it must be set before the calculation runs.
		/// </summary>
		public SideSteppingConfig SideSteppingConfig { get; set; }

		[UsedImplicitly]
		public SideSteppingCalculation() { }

		protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity)
		{
			// An empty movement path forces a fresh side step in the visualization. The flag is a
			// field, so it is cleared at the start of every call on this instance.
			mForceNewSideStepping = false;
			if (calculationParameters.SourceWorkspace.MovementPath.IsEmpty())
			{
				mForceNewSideStepping = true;
			}

			// The chosen cell serves both as the line-of-sight target in the result and as the
			// basis for the default look-at point.
			IntVector2D originalTargetPosition = SideSteppingConfig.UseOriginalTargetPosition ?
												calculationParameters.OriginalTargetPosition : calculationParameters.TargetPosition;

			Vector3D lookAtPosition;
			// The custom look-at point is used only when the flag is set and the value is present.
			// Otherwise the cell's world position is used, at the cell's height, or at 0 when the
			// grid indexer returns no cell.
			if (SideSteppingConfig.UseSpecificLookAtPosition && calculationParameters.CustomLookAtPosition != null)
			{
				lookAtPosition = calculationParameters.CustomLookAtPosition.Value;
			}
			else
			{
				Vector2D worldPosition = calculationParameters.GameworldInstance.RuntimeGrid.MapToWorldCoordinates(originalTargetPosition);
				float height = 0f;
				IRuntimeGridCell cell = calculationParameters.GameworldInstance.RuntimeGrid[originalTargetPosition];
				if(cell != null)
				{
					height = cell.Height;
				}
				// World X and Y become 3D X and Z, and the height becomes Y. For example, world
				// (3, 7) at height 1.5 gives (3, 1.5, 7).
				lookAtPosition = new Vector3D(worldPosition.X, height, worldPosition.Y);
			}

			// The trajectory variant takes precedence over the target-entity variant. It ignores
			// UsesLineOfSight, and the entity argument is passed only to the target-entity
			// variant.
			if (SideSteppingConfig.UseTrajectorySideStepping)
			{
				return new ICalculationResult[]
				{
					new SideSteppingCalculationResult(calculationParameters.Source,
						originalTargetPosition,
						lookAtPosition,
						SideSteppingConfig,
						calculationParameters.SourceWorkspace.TrajectoryResult,
						mForceNewSideStepping,
						IsOverwatch)
				};
			}

			if (SideSteppingConfig.UseTargetEntity)
			{
				return new ICalculationResult[]
				{
					new SideSteppingCalculationResult(calculationParameters.Source,
						entity,
						originalTargetPosition,
						lookAtPosition,
						SideSteppingConfig,
						calculationParameters.SourceWorkspace.UsesLineOfSight,
						mForceNewSideStepping,
						IsOverwatch)
                };
			}

			return new ICalculationResult[]
			{
				new SideSteppingCalculationResult(calculationParameters.Source,
					originalTargetPosition,
					lookAtPosition,
					SideSteppingConfig,
					calculationParameters.SourceWorkspace.UsesLineOfSight,
					mForceNewSideStepping,
					IsOverwatch)
			};
		}
	}

	public class SideSteppingCalculationResult : ACalculationResult
	{
		/// <summary>
		/// mSourcePosition, mShouldExplicitlyPerformVisible and mSideStepDirection are filled
		/// during ApplyLogicStateChanges, and mTargetPosition is overwritten there too.
		/// </summary>
		private Vector3D mSourcePosition;
		private readonly Entity mTargetEntity;
		private IntVector2D mTargetPosition;
		private readonly Vector3D mLookAtPosition;
		private readonly SideSteppingConfig mSideSteppingConfig;
		private readonly bool mUsesLineOfSight;
		private readonly TrajectoryResult mTrajectoryResult;
		private readonly bool mForceNewSideStepping;
		private ILineOfSightResult mLineOfSightResults;
		private bool mShouldExplicitlyPerformVisible;
		/// <summary>
		/// This stays null when neither the trajectory nor line of sight is used, and the null is
		/// passed to the visualization as it is.
		/// </summary>
		private Vector3D? mSideStepDirection;
		private readonly bool mIsOverwatch;

		/// <summary>
		/// In the trajectory variant mUsesLineOfSight stays false and mTargetEntity stays null, so
		/// only mTrajectoryResult supplies a direction.
		/// </summary>
		public SideSteppingCalculationResult(Entity entity,
			IntVector2D targetPosition,
			Vector3D lookAtPosition,
			SideSteppingConfig sideSteppingConfig,
			TrajectoryResult trajectoryResult,
			bool forceNewSideStepping,
			bool isOverwatch)
			: base(entity)
		{
			mTargetPosition = targetPosition;
			mLookAtPosition = lookAtPosition;
			mSideSteppingConfig = sideSteppingConfig;
			mTrajectoryResult = trajectoryResult;
			mForceNewSideStepping = forceNewSideStepping;
			mIsOverwatch = isOverwatch;
		}

		/// <summary>
		/// In the position variant, the line-of-sight query, when enabled, checks the target cell
		/// rather than an entity.
		/// </summary>
		public SideSteppingCalculationResult(Entity entity,
			IntVector2D targetPosition,
			Vector3D lookAtPosition,
			SideSteppingConfig sideSteppingConfig,
			bool usesLineOfSight,
			bool forceNewSideStepping,
			bool isOverwatch)
			: base(entity)
		{
			mTargetPosition = targetPosition;
			mLookAtPosition = lookAtPosition;
			mSideSteppingConfig = sideSteppingConfig;
			mUsesLineOfSight = usesLineOfSight;
			mForceNewSideStepping = forceNewSideStepping;
			mIsOverwatch = isOverwatch;
		}

		/// <summary>
		/// The base receives the source entity, so Target is the entity that side-steps, while
		/// mTargetEntity is the entity it tries to see.
		/// </summary>
		public SideSteppingCalculationResult(Entity sourceEntity,
			Entity targetEntity,
			IntVector2D targetPosition,
			Vector3D lookAtPosition,
			SideSteppingConfig sideSteppingConfig,
			bool usesLineOfSight,
			bool forceNewSideStepping,
			bool isOverwatch)
			: base(sourceEntity)
		{
			mTargetEntity = targetEntity;
			mTargetPosition = targetPosition;
			mLookAtPosition = lookAtPosition;
			mSideSteppingConfig = sideSteppingConfig;
			mUsesLineOfSight = usesLineOfSight;
			mForceNewSideStepping = forceNewSideStepping;
			mIsOverwatch = isOverwatch;
		}

		public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			// The source position is computed at apply time from the target's current grid
			// position, not when the result was created.
			mSourcePosition = LosWorldPosition.PositionToVector3D(Target.GetAgentGridPosition(), gameworldInstance.RuntimeGrid, Target);
			// This is reset before UseLineOfSight may set it, so a repeated apply does not keep an
			// earlier true.
			mShouldExplicitlyPerformVisible = false;

			if (mSideSteppingConfig.UseTrajectorySideStepping)
			{
				// mTrajectoryResult is dereferenced here, so this branch needs a result built by
				// the trajectory constructor.
				mSideStepDirection = mTrajectoryResult.SideStepDirection.ToVector3D();
			}
			else
			{
				UseLineOfSight(gameworldInstance);
			}

			Vector2D lookAtPosition2D = new Vector2D(mLookAtPosition.X, mLookAtPosition.Z);

			IPositionComponent positionComponent;
			if (Target.TryGetComponent(out positionComponent))
			{
				// An invalid target position is only logged, and the view direction is still set.
				if (mTargetPosition == IntVector2D.InvalidVector)
				{
					Logger.Debug.Error("Wrong logical view direction since Target Position is invalid");
				}

				Vector2D viewDirection = lookAtPosition2D - gameworldInstance.RuntimeGrid.MapToWorldCoordinates(positionComponent.GridPosition);
				viewDirection *= 10; // increase precision
				// The int casts truncate toward zero. For example, look-at (12.3, 4.0) and source
				// world position (10.0, 5.0) give a difference of (2.3, -1.0), which becomes (23,
				// -10) after scaling.
				IntVector2D viewDirectionInt = new IntVector2D((int)viewDirection.X, (int)viewDirection.Y);
				positionComponent.SetViewDirection(viewDirectionInt);
			}

			bool sideStepComponentDoesNotExist = !Target.HasComponent<IsSideSteppingComponent>();

			// The component is added only when it is missing and no explicit exit is requested. An
			// explicit exit removes it whether or not it exists. If it already exists and there is
			// no exit, nothing changes.
			if (sideStepComponentDoesNotExist && mSideSteppingConfig.UseExplicitSideStepExit == false)
			{
				gameworldInstance.MetaSystemsContext.EntitySystem.AddComponent(Target, new IsSideSteppingComponent());
			}
			else if (mSideSteppingConfig.UseExplicitSideStepExit)
			{
				gameworldInstance.MetaSystemsContext.EntitySystem.RemoveComponents<IsSideSteppingComponent>(Target);
			}

			// mTargetPosition is replaced by the cell under the look-at point, after the
			// line-of-sight query has already used the old value.
			mTargetPosition = gameworldInstance.RuntimeGrid.MapToCellCoordinates(lookAtPosition2D);
			return LogicStateResult.Continue;
		}

		/// <summary>
		/// When mUsesLineOfSight is false this does nothing, which leaves mSideStepDirection null.
		/// </summary>
		private void UseLineOfSight(IGameworldInstance gameworldInstance)
		{
			if (mUsesLineOfSight)
			{
				if (mTargetEntity == null)
				{
					mLineOfSightResults = gameworldInstance.LineOfSightEvaluator.EntitySeesPositionWithSideSteppingDetailed(Target, mTargetPosition);
				}
				else
				{
					mLineOfSightResults = gameworldInstance.LineOfSightEvaluator.EntitySeesEntityWithSideSteppingDetailed(Target, mTargetEntity);
				}

				// An explicit exit forces a zero direction, although the line-of-sight query above
				// still runs.
				mSideStepDirection = mSideSteppingConfig.UseExplicitSideStepExit ? IntVector2D.Zero.ToVector3D() : mLineOfSightResults.SideStepDirection.ToVector3D();

				// The reveal check runs only for a left or right side step by an AI-controlled
				// source when the environment entity has a TeamInfoComponent.
				if (mLineOfSightResults.IsLeftSideStep || mLineOfSightResults.IsRightSideStep)
				{
					if (Target.IsAIControlled() && gameworldInstance.EnvironmentEntity.TryGetComponent(out TeamInfoComponent teamInfoComponent))
					{
						var isRevealed = false;
						// The first pass counts the source as already revealed if any player-team
						// member's DetectionComponent lists it among VisibleAgentsNear. The first
						// hit breaks out of both loops.
						foreach (var playerTeam in teamInfoComponent.GetAllPlayerControllerTeams())
						{
							foreach (var teamMember in playerTeam)
							{
								if (teamMember.TryGetComponent(out DetectionComponent teamMemberDetection) &&
									teamMemberDetection.VisibleAgentsNear.Contains(Target))
								{
									isRevealed = true;
									break;
								}
							}

							if (isRevealed)
							{
								break;
							}
						}


						if (!isRevealed)
						{
							// The reveal point is the source cell plus the side-step wall
							// direction. For example, source (4, 6) with direction (1, 0) gives
							// (5, 6).
							IntVector2D revealPoint = Target.GetAgentGridPosition() + mLineOfSightResults.SideStepWallDirection.ToVector();
							foreach (var playerTeam in teamInfoComponent.GetAllPlayerControllerTeams())
							{
								foreach (var teamMember in playerTeam)
								{
									// The flag is set on the first player-team member that sees
									// the reveal point. Because this pass runs only when the
									// source is not yet revealed, a revealed source keeps the flag
									// false.
									if (gameworldInstance.LineOfSightEvaluator.EntitySeesPositionWithSideStepping(teamMember, revealPoint))
									{
										mShouldExplicitlyPerformVisible = true;
										break;
									}
								}

								if (mShouldExplicitlyPerformVisible)
								{
									break;
								}
							}
						}
					}
				}
			}
		}

		public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			// This passes the values computed during the apply. Before an apply, mSourcePosition
			// holds its default and mSideStepDirection may be null.
			return visualizationItemFactory
				.CreateSideSteppingVisualization(Target, mSourcePosition, mLookAtPosition, mSideStepDirection, 
					mSideSteppingConfig.IsAiming, mForceNewSideStepping, mSideSteppingConfig.UseExplicitSideStepExit, mIsOverwatch);
		}
	}
}
