/*
 * Decides whether an entity counts as concealed from another entity or at a map cell, and tracks
 * each entity's concealment ability and stealth mode over a turn. Queries go through IsConcealed
 * or IsConcealedAtPosition, which route to a passive path or an active path. Both paths combine
 * adjacency, line of sight with side stepping, far-range detection and grid-link cover heights
 * checked along halfplanes. Event handlers change the ConcealmentComponent flags. Detection
 * updates set stealth mode and queue an ability change, entity appearances remove the ability at
 * once, and EndTurn applies queued changes.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Events;
using  Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using  RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class ConcealmentSystem : IConcealmentSystem, IEventSystemInterest, ITurnPhaseListener, IEventListener<EntityAppearingEvent>, IEventListener<DetectionUpdateEvent>, IEventListener<PreGameworldInstanceDisposedEvent>
    {
        private readonly IGameworldInstance mGameworldInstance;

        private readonly IRuntimeGrid mGrid;
        private readonly ILineOfSightEvaluator mLineOfSightEvaluator;
        private readonly ISideStepEvaluator mSideStepEvaluator;
        private readonly TeamInfoComponent mTeamInfos;
        /// <summary>
        /// Scratch set used only inside On(DetectionUpdateEvent): it is filled with agents seen by
        /// a hostile detector, then cleared at the end of that handler.
        /// </summary>
        private readonly HashSet<Entity> mDetectedByNonFriendly = new HashSet<Entity>();

        public ConcealmentSystem(ILineOfSightEvaluator lineOfSight, IRuntimeGrid grid, ISideStepEvaluator sideStepEvaluator, TeamInfoComponent teamInfos, IGameworldInstance gameworldInstance)
        {
            mGrid = grid;
            mLineOfSightEvaluator = lineOfSight;
            mSideStepEvaluator = sideStepEvaluator;
            mTeamInfos = teamInfos;
            mGameworldInstance = gameworldInstance;
        }
        
        /// <summary>
        /// Uses the current grid positions of both entities. Entities with a
        /// PassiveConcealmentComponent take the passive path, and all other entities take the
        /// active path with line of sight checked entity to entity.
        /// </summary>
        public bool IsConcealed(Entity sourceEntity, Entity concealedOverEntity)
        {
            // A missing entity on either side means "not concealed" and never throws.
            if (sourceEntity == null || concealedOverEntity == null)
            {
                return false;
            }
            var sourcePosition = sourceEntity.GetAgentGridPosition();
            var targetPosition = concealedOverEntity.GetAgentGridPosition();

            if (sourceEntity.HasComponent<PassiveConcealmentComponent>())
            {
                return IsPassiveConcealedInternal(sourcePosition, targetPosition, sourceEntity, concealedOverEntity, false);
            }

            return IsConcealedInternal(sourcePosition, targetPosition, sourceEntity, concealedOverEntity, false);
        }

        /// <summary>
        /// Returns true only when the entity has a CamouflageComponent and the cell link in that
        /// direction conceals it. No second entity is supplied, so the height-difference fallback
        /// measures against the cell's own height.
        /// </summary>
        public bool CamouflageConcealedAtMapPosition(Entity entity, IRuntimeGridCell cell, DirectionType direction)
        {
            if (entity == null)
            {
                return false;
            }

            CamouflageComponent camouflageComponent;
            if (entity.TryGetComponent(out camouflageComponent))
            {
                if (IsConcealedOnMapAtPosition(entity, cell, direction))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsConcealedOnMapAtPosition(Entity entity, IRuntimeGridCell cell, DirectionType direction)
        {
            return IsConcealedOnMapInternal(entity, null, cell, direction);
        }

        public bool IsConcealedOnMap(Entity entity, Entity concealedOverEntity, IRuntimeGridCell cell, DirectionType direction)
        {
            return IsConcealedOnMapInternal(entity, concealedOverEntity, cell, direction);
        }


        /// <summary>
        /// Same routing as IsConcealed, but the source is treated as standing at the given
        /// position. The true flag makes the line-of-sight check test that position instead of the
        /// entity.
        /// </summary>
        public bool IsConcealedAtPosition(Entity sourceEntity, IntVector2D position, Entity concealedOverEntity)
        {
            var sourcePosition = position;
            var targetPosition = concealedOverEntity.GetAgentGridPosition();

            if (sourceEntity.HasComponent<PassiveConcealmentComponent>())
            {
                return IsPassiveConcealedInternal(sourcePosition, targetPosition, sourceEntity, concealedOverEntity, true);
            }

            return IsConcealedInternal(sourcePosition, targetPosition, sourceEntity, concealedOverEntity, true);
        }

        /// <summary>
        /// Concealment is lost if either the link coming into the cell or the link going out breaks
        /// the height rules. A null link on either side is simply skipped.
        /// </summary>
        public bool IsConcealmentAbilityLostWhileHeightTraversal(IRuntimeGrid grid, IRuntimeGridCell gridCell, IRuntimeGridLink previousLink, IRuntimeGridLink nextLink)
        {
            var currentCellHeight = gridCell.Height;

            if (previousLink != null)
            {
                if (IsConcealmentAbilityLostWhileHeightTraversalLinkCheck(previousLink, previousLink.FromCell.Height, currentCellHeight, grid.ObstacleThresholds))
                {
                    return true;
                }
            }

            if (nextLink != null)
            {
                if (IsConcealmentAbilityLostWhileHeightTraversalLinkCheck(nextLink, currentCellHeight, nextLink.Cell.Height, grid.ObstacleThresholds))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsConcealmentAbilityLostWhileHeightTraversalLinkCheck(IRuntimeGridLink link, float currentCellHeight, float nextCellHeight, IGameObstacleThresholds obstacleThresholds)
        {
            // Both rules are scaled by the minimum height of a vincible obstacle. With a minimum
            // of 1, a drop needs at least 1 and a climb needs more than 2.
            var vincibleObstacleMinHeight = obstacleThresholds.VincibleHeights.MinObstacleHeight;
            var doubledVincibleObstacleMinHeight = vincibleObstacleMinHeight * 2;
            var linkHeight = link.Height;

            //When jumping down to a cell which has `vincibleObstacleMinHeight` lower than the current cell before, then the concealment is lost
            if (linkHeight - nextCellHeight >= vincibleObstacleMinHeight && linkHeight - currentCellHeight > vincibleObstacleMinHeight)
            {
                return true;
            }

            //Stepping up to a higher ledge (of at least two times the `vincibleObstacleMinHeight` concealment is also lost
            if (Math.Abs(nextCellHeight - currentCellHeight) > doubledVincibleObstacleMinHeight && currentCellHeight < nextCellHeight)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Entities without a ConcealmentComponent are ignored. A visualization item is published
        /// only when the flag actually changes, so repeated calls with the same value send nothing.
        /// </summary>
        public void SetIsInStealthMode(Entity entity, bool isInStealthMode)
        {
            ConcealmentComponent concealmentComponent;
            if (!entity.TryGetComponent(out concealmentComponent))
            {
                return;
            }

            if (concealmentComponent.IsInStealthMode == isInStealthMode)
            {
                return; //nothing to do
            }
            concealmentComponent.IsInStealthMode = isInStealthMode;
            mGameworldInstance.VisualizationPublisher.Publish(mGameworldInstance.VisualizationItemFactory.CreateVisualStealthModeUpdateItem(entity, concealmentComponent.IsInStealthMode));
        }

        public void PrepareStartTurn(StartTurnEvent @event)
        {
        }

        public void StartTurn(StartTurnEvent @event)
        {
        }

        public void ContinueTurn(ContinueTurnEvent @event)
        {
        }

        /// <summary>
        /// Applies the ability change queued during the turn to every ConcealmentComponent and then
        /// clears it. Temporarily disabled components keep their queued change, so it is applied at
        /// a later EndTurn once they are enabled again.
        /// </summary>
        public void EndTurn(EndTurnEvent @event)
        {
            var entitySystem = mGameworldInstance.MetaSystemsContext.EntitySystem;
            foreach (var concealmentComponent in entitySystem.GetAllComponents<ConcealmentComponent>())
            {
                if (concealmentComponent.HasConcealmentAbilityChange == null || concealmentComponent.TemporarilyDisabled)
                {
                    continue;
                }
                concealmentComponent.HasConcealmentAbility = concealmentComponent.HasConcealmentAbilityChange.Value;
                concealmentComponent.HasConcealmentAbilityChange = null;
            }
        }

        /// <summary>
        /// Collects, from the source cell, the directions whose links provide concealment toward
        /// the target.
        /// </summary>
        public List<DirectionType> GetConcealmentLinksTowards(IntVector2D sourcePosition, IntVector2D targetPosition)
        {
            var concealmentLinks = new List<DirectionType>();

            // An adjacent target gets an empty list, so no link can conceal against a neighbour.
            if (sourcePosition.IsAdjacent(targetPosition))
            {
                return concealmentLinks;
            }

            foreach (var halfplane in Halfplane.Halfplanes)
            {
                if (halfplane.DoesApply(targetPosition, sourcePosition))
                {
                    var link = mGrid[sourcePosition].Links[halfplane.DirectionType];
                    if (link != null && link.ConcealmentType == CellConcealmentType.Concealment)
                    {
                        concealmentLinks.Add(link.Direction);
                    }
                }
            }

            return concealmentLinks;
        }

        /// <summary>
        /// Runs in two passes. The first pass marks every agent seen by a hostile detector that can
        /// break concealment. The second pass sets stealth mode and queues ability changes for
        /// every concealment entity based on those marks.
        /// </summary>
        public void On(DetectionUpdateEvent eventData)
        {
            //foreach entity with detection component: Get the visible agents and check if source entity is in vis range of another with detection component
            var entitiesDetectionEntities = mGameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesAndComponent<DetectionComponent>();
            var concealmentEntities = mGameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesAndComponent<ConcealmentComponent>();
            var teamInfos = mGameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
            foreach (var detectionEntity in entitiesDetectionEntities)
            {
                DetectionComponent detectionComponent;
                detectionEntity.Key.TryGetComponent(out detectionComponent);
                // A detector with a DetectionComponent that cannot break others' concealment marks
                // nobody.
                if (detectionComponent != null && !detectionComponent.CanBreakOthersConcealment)
                {
                    continue;
                }
        
                TeamComponent detectionTeam;
                detectionEntity.Key.TryGetComponent(out detectionTeam);

                var detectionVisibleAgents = detectionEntity.Value.VisibleAgentsNear;
                foreach (var visibleAgent in detectionVisibleAgents)
                {
                    TeamComponent visibleAgentTeam;
                    visibleAgent.TryGetComponent(out visibleAgentTeam);
                    // Agents are marked only when both sides have a TeamComponent and the
                    // relationship is neither friendly nor neutral. Agents without a team are
                    // never marked as detected.
                    if (detectionTeam != null && visibleAgentTeam != null)
                    {
                        var relationship = teamInfos.GetRelationship(detectionTeam.Team.ID, visibleAgentTeam.Team.ID);
                        if (!relationship.Friendly && !relationship.Neutral)
                        {
                            mDetectedByNonFriendly.Add(visibleAgent);
                        }
                    }
                }
            }
            
            //check if source entity has at least one detector == visible entity
            //when detector not visible anymore, then it gets stealth mode, but must have it
            foreach (var concealmentEntity in concealmentEntities)
            {
                var hasNonFriendlyDetector = mDetectedByNonFriendly.Contains(concealmentEntity.Key);
                // Stealth mode needs two things: the entity is unmarked and it currently has the
                // ability. A marked entity leaves stealth mode even if it has the ability.
                SetIsInStealthMode(concealmentEntity.Key, !hasNonFriendlyDetector && concealmentEntity.Value.HasConcealmentAbility);
                if (!hasNonFriendlyDetector)
                {
                    // An unmarked entity gets its ability queued back to true. EndTurn applies
                    // this, so an ability removed by an appearance event comes back at the end of
                    // a turn in which no hostile saw the entity.
                    concealmentEntity.Value.HasConcealmentAbilityChange = true;
                }
            }
            // Clearing here keeps marks from one detection update out of the next.
            mDetectedByNonFriendly.Clear();
        }

        /// <summary>
        /// Reacts when a concealed entity appears to another entity. A reacting entity outside the
        /// concealed entity's team removes the ability at once, unless it is a detector that cannot
        /// break concealment.
        /// </summary>
        public void On(EntityAppearingEvent eventData)
        {
            var concealmentEntity = eventData.AppearingEntity;
            var reactingEntity = eventData.AppearingForEntity;
            ConcealmentComponent concealmentComponent;
            if (!concealmentEntity.TryGetComponent(out concealmentComponent))
            {
                return;
            }
            DetectionComponent detectionComponent;
            if (reactingEntity.TryGetComponent(out detectionComponent) && !detectionComponent.CanBreakOthersConcealment)
            {
                return;
            }
            
            var otherTeam = reactingEntity.IsSameTeamAs(concealmentEntity);
            if (!otherTeam)
            {
                concealmentComponent.HasConcealmentAbility = false;
                // Dropping the queued change stops EndTurn from restoring the ability in the same
                // turn.
                concealmentComponent.HasConcealmentAbilityChange = null;
            }
        }

        /// <summary>
        /// Tests whether the link leaving the cell in the given direction covers the entity. The
        /// entity must have a ConcealmentHeightComponent and a ConcealmentComponent, must not be
        /// passive and must not be temporarily disabled.
        /// </summary>
        private bool IsConcealedOnMapInternal(Entity entity, Entity concealedOverEntity, IRuntimeGridCell cell, DirectionType direction)
        {
            
            ConcealmentHeightComponent concealmentHeightComponent;
            //needed over all method as entity.IsPhysicalObstacle may not be set, but concealmentHeightComponent would not be zero in that case.
            if (entity == null || !entity.TryGetComponent(out concealmentHeightComponent))
            {
                return false;
            }
            var concealmentComponent = entity.GetComponent<ConcealmentComponent>();
            if (concealmentComponent == null)
            {
                return false;
            }

            bool isTemporarilyDisabled = concealmentComponent.TemporarilyDisabled;
            bool hasPassiveConcealment = entity.HasComponent<PassiveConcealmentComponent>();
            if (hasPassiveConcealment | isTemporarilyDisabled)
            {
                return false;
            }

            IRuntimeGridLink link = cell.Links[direction];
            if (link == null)
            {
                return false;
            }

            // Cover works when the entity's concealment height, placed on top of the link's start
            // cell, fits under the link's concealment height. Example: cell height 0 and
            // concealment height 1.5 against a link concealment height of 2 gives 1.5 ≤ 2, so the
            // entity is covered.
            var concealmentHeightReached = link.FromCell.Height + concealmentHeightComponent.ConcealmentHeight <= link.ConcealmentHeight;

            ConcealmentTargetHeightDiffComponent concealmentTargetHeightDiffComponent;
            // When the height does not fit, an entity with a ConcealmentTargetHeightDiffComponent
            // can still be concealed by standing high enough above the target.
            if (!concealmentHeightReached && entity.TryGetComponent(out concealmentTargetHeightDiffComponent))
            {
                IPositionComponent positionComponent;
                var entityPositionHeight = entity.TryGetComponent(out positionComponent)
                                               ? mGrid[positionComponent.GridPosition].Height
                                               : cell.Height;
                // The height is compared with the second entity's cell when one is given,
                // otherwise with the tested cell. Example: the entity stands at 4, the target cell
                // is at 1 and the required difference is 3, so 3 ≥ 3 and the entity counts as
                // concealed.
                var cellHeightToTest = (concealedOverEntity == null)
                                               ? cell.Height
                                               : mGrid[concealedOverEntity.GetAgentGridPosition()].Height;

                var heightDif = entityPositionHeight - cellHeightToTest;
                return heightDif >= concealmentTargetHeightDiffComponent.HeightDiffToTarget;
            }

            return concealmentHeightReached;
        }
        
        /// <summary>
        /// Works out the raw concealment for this pair and records it in the
        /// PassiveConcealmentComponent. The final answer comes from that component's IsConcealed,
        /// so the result can differ from the raw value.
        /// </summary>
        private bool IsPassiveConcealedInternal(IntVector2D sourcePosition, IntVector2D targetPosition, Entity sourceEntity, Entity concealedOverEntity, bool checkPosition)
        {
            PassiveConcealmentComponent passiveConcealmentComponent;
            if (!sourceEntity.TryGetComponent(out passiveConcealmentComponent))
            {
                return false;
            }

            var currentlyConcealed = false;
            // Adjacent pairs depend only on line of sight. At longer range, far-detection range
            // wins first, then line of sight, and only then halfplane cover.
            if (sourcePosition.IsAdjacent(targetPosition))
            {
                currentlyConcealed = !IsSourceSeenByTarget(sourcePosition, sourceEntity, concealedOverEntity, checkPosition);
            }
            else if (IsConcealedInFarDetectionRange(sourceEntity, concealedOverEntity, sourcePosition, targetPosition))
            {
                currentlyConcealed = true;
            }
            else
            {
                currentlyConcealed = !IsSourceSeenByTarget(sourcePosition, sourceEntity, concealedOverEntity, checkPosition);
                if (!currentlyConcealed)
                {
                    currentlyConcealed = HalfplaneApplies(sourcePosition, targetPosition, sourceEntity, concealedOverEntity);
                }
            }

            passiveConcealmentComponent.SetConcealment(concealedOverEntity, currentlyConcealed);
            return passiveConcealmentComponent.IsConcealed(concealedOverEntity, currentlyConcealed);
        }
        
        /// <summary>
        /// Checks from the target's side with side stepping. The flag chooses between testing the
        /// source position and testing the source entity.
        /// </summary>
        private bool IsSourceSeenByTarget(IntVector2D sourcePosition, Entity sourceEntity, Entity concealedOverEntity, bool checkPosition)
        {
            bool isSourceSeenByTarget;
            if (checkPosition)
            {
                isSourceSeenByTarget = mLineOfSightEvaluator.EntitySeesPositionWithSideStepping(concealedOverEntity, sourcePosition);
            }
            else
            {
                isSourceSeenByTarget = mLineOfSightEvaluator.EntitySeesEntityWithSideStepping(concealedOverEntity, sourceEntity);
            }
            return isSourceSeenByTarget;
        }

        /// <summary>
        /// Active concealment checks run in a fixed order. A moving entity whose locomotion forbids
        /// concealment fails first, then an entity without the ability. An adjacent pair depends
        /// only on line of sight. Any other pair is concealed through halfplane cover or far-range
        /// detection.
        /// </summary>
        private bool IsConcealedInternal(IntVector2D sourcePosition, IntVector2D targetPosition, Entity sourceEntity, Entity concealedOverEntity, bool checkPosition)
        {
            MovementComponent movementComponent;
            if (sourceEntity.TryGetComponent(out movementComponent)
                && movementComponent.IsMoving
                && movementComponent.LocomotionParameters != null
                && movementComponent.LocomotionParameters.CanBeConcealed == false)
            {
                return false;
            }

            ConcealmentComponent concealmentComponent;
            if (!sourceEntity.TryGetComponent(out concealmentComponent) || !concealmentComponent.HasConcealmentAbility)
            {
                return false;
            }

            if (sourcePosition.IsAdjacent(targetPosition))
            {
                return !IsSourceSeenByTarget(sourcePosition, sourceEntity, concealedOverEntity, checkPosition);
            }

            if (HalfplaneApplies(sourcePosition, targetPosition, sourceEntity, concealedOverEntity))
            {
                return true;
            }

            if (IsConcealedInFarDetectionRange(sourceEntity, concealedOverEntity, sourcePosition, targetPosition))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only entities with a ConcealedInFarDetectionRangeComponent qualify. They are concealed
        /// when the distance lies beyond the target's near detection range and within its far
        /// range. Example: near 5, far 10 and distance 7 gives concealed; a distance of exactly 5
        /// does not.
        /// </summary>
        private bool IsConcealedInFarDetectionRange(Entity sourceEntity, Entity concealedOverEntity, IntVector2D sourcePosition, IntVector2D targetPosition)
        {
            if (!sourceEntity.HasComponent<ConcealedInFarDetectionRangeComponent>())
            {
                return false;
            }

            float nearPerceivableRange = concealedOverEntity.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.VisualNearDetectionRange);
            float farPerceivableRange = concealedOverEntity.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.VisualFarDetectionRange);
            float distance = (targetPosition - sourcePosition).Abs();
            return distance > nearPerceivableRange && distance <= farPerceivableRange;
        }

        private bool HalfplaneApplies(IntVector2D sourcePosition, IntVector2D targetPosition, Entity sourceEntity, Entity concealedOverEntity)
        {
            //We do the side steps from the target's perspective, because that is the more interesting evaluation.
            Entity targetEntity = concealedOverEntity;

            //Important to do this first since it's needed for how both "parties" think.
            if (!HalfplaneAppliesPhysical(sourcePosition, targetPosition, sourceEntity, targetEntity))
            {
                return false;
            }

            // Cover must also hold against every position the target could side step to. One
            // uncovered side step cancels it, and having no side steps leaves the physical result
            // unchanged.
            foreach (SideStepResult sideStep in mSideStepEvaluator.GetSideSteps(targetEntity, sourceEntity))
            {
                if (!HalfplaneAppliesPhysical(sourcePosition, sideStep.Position, sourceEntity, targetEntity))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true when some halfplane link between the source cell and the tested position
        /// conceals the source.
        /// </summary>
        private bool HalfplaneAppliesPhysical(IntVector2D sourcePosition, IntVector2D positionToTest,
            Entity sourceEntity, Entity targetEntity)
        {
            bool result = true;
            // If either position is off the grid, the source counts as covered without checking
            // any link.
            if (!mGrid.IsPositionOnGrid(sourcePosition) || !mGrid.IsPositionOnGrid(positionToTest))
            {
                return true;
            }
            
            foreach (var halfplane in Halfplane.Halfplanes)
            {
                if (!halfplane.DoesApply(positionToTest, sourcePosition))
                {
                    continue;
                }

                IRuntimeGridLink link = mGrid[sourcePosition].Links[halfplane.DirectionType];
                if (link != null && IsConcealedOnMap(sourceEntity, targetEntity, link.FromCell, link.Direction))
                {
                    result = false;
                    break;
                }
            }

            // The result starts as true and becomes false when a covering link is found, so the
            // negation returns true exactly when cover was found.
            return !result;
        }

        /// <summary>
        /// Before the gameworld instance is disposed, every ConcealmentComponent is reset to having
        /// the ability, with no queued change and in stealth mode. The fields are set directly, so
        /// no visualization item is published.
        /// </summary>
        public void On(PreGameworldInstanceDisposedEvent eventData)
        {
            foreach (var concealmentComponent in mGameworldInstance.MetaSystemsContext.EntitySystem.GetAllComponents<ConcealmentComponent>())
            {
                concealmentComponent.HasConcealmentAbility = true;
                concealmentComponent.HasConcealmentAbilityChange = null;
                concealmentComponent.IsInStealthMode = true;
            }
        }
    }
}
