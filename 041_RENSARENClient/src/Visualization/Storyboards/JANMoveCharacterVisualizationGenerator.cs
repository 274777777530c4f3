/*
 * Turns one evaluated path into a visualization queue that plays a character's move. Generate
 * first classifies every entry through PathVisibility, which also records the entries where the AI
 * follow camera starts and stops. It then walks the entries in order and queues, for each one, an
 * instant placement, a walked segment driven by MovePath and ResumeMove, or a height-change
 * special transition, with the entry's own visualizations behind it. Walked and special steps
 * block the queue on wait items that the movement controls finish through waypoint callbacks.
 * Fields carry state between generation steps, such as the visible index range and whether the
 * unarmed override layer has been queued off.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.UnityCommons.Animation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using ITimelineController = RENSAREN.Client.Visualization.Campaign.ITimelineController;
    public class JANMoveCharacterVisualizationGenerator
    {
        /// <summary>
        /// Tracks what the mover will be doing when the step currently being queued plays. Idle
        /// means no walk yet, Moving means inside a MovePath stretch, AfterSpecial follows a
        /// height-change animation, and AfterInvisiblility follows an instant placement that broke
        /// a walk or animation. Only Moving lets the next walked step resume instead of opening a
        /// new stretch.
        /// </summary>
        private enum AnimationState { Idle, Moving, AfterSpecial, AfterInvisiblility }

        private readonly Entity mEntity;

        /// <summary>
        /// Number of owned entities that see the mover when the generator is built; PathVisibility
        /// starts its running count from this value.
        /// </summary>
        private readonly int mInitiallyVisibleToOwnedEntityCount;
        private readonly ILocomotionParameters mLocomotionParameters;
        private readonly IJanCharacterMovementControls mMovementControls;
        private readonly IGameObstacleThresholds mObstacleThresholds;
        /// <summary>
        /// Only entities in this set count toward the visibility tally in
        /// UpdateVisibleToOwnEntityCount.
        /// </summary>
        private readonly HashSet<Entity> mOwnEntities;
        private readonly List<EvaluatedPathPosition> mPath;
        private readonly ITimelineController mTimelineController;
        private readonly IVisualDetectionSystem mVisualDetectionSystem;
        private readonly IVisualizationItemFactory mVisualizationItemFactory;
        private readonly bool mUpdateCrouched;
        private readonly DebugVisualizationFlags mDebugVisualizationFlags;
        private readonly IVisualizationObserver mVisualizationObserver;
        /// <summary>
        /// Set by PathVisibility. mFirstIndex and mLastIndex are the first and last entries first
        /// judged visible, or -1 when none are; the follow camera starts and stops at them.
        /// mFirstVisible ends one entry before the first visible entry, clamped to 0.
        /// </summary>
        private int mFirstIndex;
        private int mFirstVisible;
        private int mLastIndex;
        private readonly bool mIsAllowedToModifyOverrides;
        /// <summary>
        /// Generation-time flag, true once a DisableUnarmedOverrideLayer step has been queued and
        /// not yet matched by a restore step. This keeps the queue from ever holding two disables
        /// or two restores in a row.
        /// </summary>
        private bool mOverridesAreDisabled;

        public JANMoveCharacterVisualizationGenerator(
            IVisualDetectionSystem visualDetectionSystem,
            EvaluatedPath path,
            IJanCharacterMovementControls movementControls,
            ITimelineController timelineController,
            IVisualizationObserver visualizationObserver,
            IGameObstacleThresholds obstacleThresholds,
            Entity entity,
            HashSet<Entity> ownEntities,
            IVisualizationItemFactory visualizationItemFactory,
            bool updateCrouched,
            DebugVisualizationFlags debugVisualizationFlags
        )
        {
            mVisualDetectionSystem = visualDetectionSystem;
            mPath = path.Entries;
            mMovementControls = movementControls;
            mTimelineController = timelineController;
            mVisualizationObserver = visualizationObserver;
            mLocomotionParameters = path.LocomotionParameters;
            mObstacleThresholds = obstacleThresholds;
            mEntity = entity;
            // Sampled once here, so visibility along the path is counted from the detection state
            // at construction time.
            mInitiallyVisibleToOwnedEntityCount = visualDetectionSystem.OwnEntitiesThatSee(entity);
            mOwnEntities = ownEntities;
            mVisualizationItemFactory = visualizationItemFactory;
            mUpdateCrouched = updateCrouched;
            mDebugVisualizationFlags = debugVisualizationFlags;
            mIsAllowedToModifyOverrides = path.IsAllowedToModifyOverrides;
        }

        /// <summary>
        /// The whole movement as one queue, entry by entry. The first entry is the cell the mover
        /// stands on. The mover is walked from one visible entry to the next, halting at each
        /// waypoint until that entry's visualizations have played; a height change on the way is a
        /// special animation instead. Onto any other entry (unseen, or where the walk leads into or
        /// out of view) it is placed at once. An AI-controlled mover is followed by the camera from
        /// its first to its last entry that an owned unit sees.
        /// </summary>
        public IVisualizationItem Generate()
        {
            // PathVisibility also sets mFirstIndex and mLastIndex, so it has to run before the
            // loop reads them.
            var visibility = PathVisibility();
            var queue = new VisualizationQueue(string.Format("{0}: Movement along {1} path steps", mEntity, mPath.Count));
            // RegisterMovement opens the queue and UnregisterMovement closes it, so the observer
            // brackets the whole move.
            queue.ThenDo(mVisualizationObserver.RegisterMovement);

            var animationState = AnimationState.Idle;
            List<CharacterPathPosition> walkedPositions = null;
            for (var step = 0; step < mPath.Count; step++)
            {
                var entry = mPath[step];
                var isVisible = visibility[step] == MovementVisibilityState.NormalMove;
                if (isVisible && step == mFirstIndex)
                {
                    AddStartFollowCamVisualizationToAiControlled(queue);
                }

                var visualizationsQueued = false;
                // An entry is placed instantly if it or the entry before it is hidden, so walks
                // only run between two visible entries. Step 0 queues no movement, because the
                // mover already stands there.
                if (step > 0 && (!isVisible || visibility[step - 1] != MovementVisibilityState.NormalMove))
                {
                    queue.ThenDo(() => mMovementControls.InstantMoveTo(entry.GridPosition, entry.Position.ToVector3(), () => { }, new PathPositionProperties(false, entry.Properties)));
                    // An instant placement breaks any running walk or animation, so the next
                    // visible step starts movement again and opens a new MovePath stretch. A mover
                    // that is still Idle stays Idle.
                    if (animationState != AnimationState.Idle)
                    {
                        animationState = AnimationState.AfterInvisiblility;
                    }
                }
                else if (step > 0)
                {
                    if (animationState == AnimationState.Idle || animationState == AnimationState.AfterInvisiblility)
                    {
                        // StartMovement and the step audio parameters are queued only when a walk
                        // begins, not when a stretch continues or after a special animation.
                        queue.ThenDo(MovementControlsStartMovement);
                        queue.ThenDo(MovementControlsUpdateStepAudioParameters);
                    }

                    var current = mPath[step - 1].Properties;
                    // The following entry counts only if it will be walked; for a hidden next
                    // entry, or at the path's end, nextStepIsSpecialAnimation stays false.
                    var next = step + 1 < mPath.Count && visibility[step + 1] == MovementVisibilityState.NormalMove ? mPath[step + 1].Properties : null;
                    var nextStepIsSpecialAnimation = next != null && AnyHeightChange(entry.Properties.CellHeight, next.LinkHeight, next.CellHeight);
                    // A special step replaces the walk for this entry and sets
                    // visualizationsQueued, because AddSpecialAnimation queues the entry's
                    // visualizations itself.
                    if (AnyHeightChange(current.CellHeight, entry.Properties.LinkHeight, entry.Properties.CellHeight))
                    {
                        // The unarmed override layer stays off over a run of special animations; a
                        // mover carrying a body keeps it.
                        if (mIsAllowedToModifyOverrides && !mOverridesAreDisabled)
                        {
                            queue.ThenDo(mMovementControls.DisableUnarmedOverrideLayer);
                            mOverridesAreDisabled = true;
                        }
                        AddSpecialAnimation(queue, current, entry, step, nextStepIsSpecialAnimation);
                        animationState = AnimationState.AfterSpecial;
                        visualizationsQueued = true;
                    }
                    else
                    {
                        // Placing the restore before the walk step is what ends the layer's off
                        // period once a special run is over.
                        RestoreOverrides(queue);
                        var waitForCallback = new WaitForCallbackVisualizationItem(
                            string.Format("{0}: Path step {1} at position {2}", mEntity, step + 1, entry.Position));
                        queue.ThenDo(() => mMovementControls.SetNextPositionProperties(entry.Properties, nextStepIsSpecialAnimation));
                        // Only the final path entry tells the controls that the last tile is being
                        // entered.
                        queue.ThenIf(step == mPath.Count - 1, mMovementControls.EnteringLastMovementTile);
                        if (animationState == AnimationState.Moving)
                        {
                            queue.ThenDo(mMovementControls.ResumeMove);
                        }
                        else
                        {
                            // A new stretch of path starts where the mover stands; the list is
                            // filled by the following steps before the queue reaches MovePath.
                            var previous = mPath[step - 1];
                            // The lambda captures the local positions, not walkedPositions. A
                            // later stretch that reassigns walkedPositions therefore leaves this
                            // MovePath call with its own list.
                            var positions = walkedPositions = new List<CharacterPathPosition> { new CharacterPathPosition(previous.GridPosition, previous.Position.ToVector3(), null) };
                            queue.ThenDo(() => mMovementControls.MovePath(mLocomotionParameters, positions));
                            animationState = AnimationState.Moving;
                        }
                        // The path halts at each waypoint it reaches until ResumeMove.
                        walkedPositions.Add(new CharacterPathPosition(entry.GridPosition, entry.Position.ToVector3(), () => OnWaypointReached(waitForCallback)));
                        // The queue blocks here until the mover reaches this waypoint and its
                        // callback finishes the wait item, so the visualizations queued next play
                        // at the waypoint.
                        queue.Then(waitForCallback);
                    }
                }

                if (!visualizationsQueued && ShouldQueueAdditionalVisualizationsNormally(step))
                {
                    var performDetectionSystemAt = mVisualizationItemFactory.CreateDetectionSystemUpdateItem(entry.PerceptionResult);
                    // Animator speed is paused around the visualizations only while a walk is
                    // running; after an instant placement there is no walk to halt.
                    queue.Then(AdditionalVisualizations(step, entry.Visualizations, performDetectionSystemAt, animationState == AnimationState.Moving));
                }

                // The camera stop is tied to the last entry first judged visible, even though the
                // walk may go one entry further into the widened range.
                if (isVisible && step == mLastIndex && IsAiControlled())
                {
                    AddStopCameraVisualizationToAiControlled(queue);
                }
            }

            // Closes the move with the last path entry as the final position, then restores any
            // override layer still off because the path ended on a special animation.
            queue.ThenDo(MovementControlsMovementFinished);
            RestoreOverrides(queue);
            queue.ThenDo(mVisualizationObserver.UnregisterMovement);
            return queue;
        }

        private void RestoreOverrides(IVisualizationQueue queue)
        {
            if (mOverridesAreDisabled)
            {
                queue.ThenDo(mMovementControls.RestoreUnarmedOverrideLayer);
                mOverridesAreDisabled = false;
            }
        }

        /// <summary>
        /// Classifies each entry as walked (NormalMove) or placed (InstantMove); with ShowMovement
        /// off, every entry is InstantMove. Otherwise an entry's own override wins, and without one
        /// the entry is NormalMove if owned units see the mover before or after it or have field of
        /// view at its cell. The visible range is then widened by one entry at each end and filled,
        /// replacing overrides inside it. For example, [I,I,N,I,N,I,I] gives first 2 and last 4,
        /// and becomes [I,N,N,N,N,N,I].
        /// </summary>
        private MovementVisibilityState[] PathVisibility()
        {
            var visibility = new MovementVisibilityState[mPath.Count];
            if (!mDebugVisualizationFlags.ShowMovement)
            {
                for (var i = 0; i < visibility.Length; i++)
                {
                    visibility[i] = MovementVisibilityState.InstantMove;
                }
                return visibility;
            }

            var initialVisibleToOwnedEntityCount = this.mInitiallyVisibleToOwnedEntityCount;
            for (var index = 0; index < mPath.Count; index++)
            {
                var entry = mPath[index];
                // Keeping the count from before the update makes the entry where the mover leaves
                // the last owned unit's sight still count as visible.
                var oldVisibleToOwnedEntityCount = initialVisibleToOwnedEntityCount;
                UpdateVisibleToOwnEntityCount(ref initialVisibleToOwnedEntityCount, entry);
                if (entry.VisibilityStateOverride.HasValue)
                {
                    visibility[index] = entry.VisibilityStateOverride.Value;
                }
                else if (initialVisibleToOwnedEntityCount > 0 || oldVisibleToOwnedEntityCount > 0 ||
                         mVisualDetectionSystem.HasOwnEntitiesWithFieldOfViewAt(entry.GridPosition))
                {
                    visibility[index] = MovementVisibilityState.NormalMove;
                }
                else
                {
                    visibility[index] = MovementVisibilityState.InstantMove;
                }
            }

            mFirstVisible = Array.FindIndex(visibility, state => state == MovementVisibilityState.NormalMove);
            mFirstIndex = mLastIndex = -1;
            if (mFirstVisible >= 0)
            {
                mFirstIndex = mFirstVisible;
                mFirstVisible = Mathf.Max(mFirstVisible - 1, 0);
                var lastVisible =
                    Array.FindLastIndex(visibility, state => state == MovementVisibilityState.NormalMove);
                mLastIndex = lastVisible;

                // Widening lets the walk start from the hidden entry just before the visible
                // stretch and end on the hidden entry just after it, clamped to the path bounds.
                lastVisible = Mathf.Min(lastVisible + 1, mPath.Count - 1);
                for (var index = mFirstVisible; index <= lastVisible; index++)
                {
                    visibility[index] = MovementVisibilityState.NormalMove;
                }
            }

            return visibility;
        }

        private bool IsAiControlled()
        {
            // A mover without a TeamComponent counts as not AI-controlled.
            return mEntity.TryGetComponent(out TeamComponent team) && team.Team.IsAIControlled;
        }

        private void AddStartFollowCamVisualizationToAiControlled(IVisualizationQueue queue)
        {
            // The follow camera is queued only for AI movers without a
            // CameraDoesNotFollowComponent.
            if (IsAiControlled() && !mEntity.HasComponent<CameraDoesNotFollowComponent>())
            {
                mVisualizationItemFactory.CreateMovementSpeedChangeVisualization(mEntity, 0);
                queue.Then(mVisualizationItemFactory.CreateCameraMoveToAndFollowTargetVisualizationItem(mEntity));
                mVisualizationItemFactory.CreateMovementSpeedChangeVisualization(mEntity, 1);
            }
        }

        private void AddStopCameraVisualizationToAiControlled(IVisualizationQueue currentVisualizationQueue)
        {
            currentVisualizationQueue.Then(mVisualizationItemFactory.CreateCameraStopVisualizationItem());
        }

        private void MovementControlsStartMovement()
        {
            mMovementControls.StartMovement(mLocomotionParameters);
        }

        private void MovementControlsMovementFinished()
        {
            // The final position is the last path entry even when that entry was placed instantly
            // rather than walked.
            var finalPathPosition = mPath[mPath.Count - 1];
            mMovementControls.MovementFinished(finalPathPosition, mUpdateCrouched);
        }

        /// <summary>
        /// Keeps a running tally of owned observers: each owned entity in AppearingFor adds one,
        /// each owned entity in DisappearingFor subtracts one, and other entities are ignored. For
        /// example, a count of 1 with appearing for an owned unit and an enemy, and disappearing
        /// for another owned unit, gives 1 + 1 - 1 = 1.
        /// </summary>
        private void UpdateVisibleToOwnEntityCount(ref int visibleToOwnEntityCount, EvaluatedPathPosition entry)
        {
            foreach (var nowAppearingEntity in entry.AppearingFor)
            {
                if (mOwnEntities.Contains(nowAppearingEntity))
                {
                    visibleToOwnEntityCount++;
                }
            }

            foreach (var nowDisappearingEntity in entry.DisappearingFor)
            {
                if (mOwnEntities.Contains(nowDisappearingEntity))
                {
                    visibleToOwnEntityCount--;
                }
            }
        }

        /// <summary>
        /// Queues a height-change step. It sets the next properties, starts SpecialTransition with
        /// the rise onto the link and the drop from the link to the cell, and waits until the
        /// transition's callback finishes the wait item. The entry's visualizations follow and
        /// pause the animator by default. For example, from height 0 over link 2 to cell 1,
        /// introDiff is 2 and outroDiff is 1.
        /// </summary>
        private void AddSpecialAnimation(
            IVisualizationQueue currentVisualizationQueue,
            EvaluatedPathPosition.EvaluatedProperties current,
            EvaluatedPathPosition entry,
            int step,
            bool nextStepIsSpecialAnimation)
        {
            var properties = entry.Properties;
            var currentHeight = current.CellHeight;
            var linkHeight = properties.LinkHeight;
            var cellHeight = properties.CellHeight;
            var introDiff = Mathf.Abs(linkHeight - currentHeight);
            var outroDiff = Mathf.Abs(cellHeight - linkHeight);
            var heightConquerType = entry.Properties.HeightConquerType;

            var waitForCallback =
                new WaitForCallbackVisualizationItem(
                    string.Format("{0}: Path step {1} at position {2}: Special animation", mEntity, step + 1,
                        entry.Position));

            currentVisualizationQueue.ThenDo(() => {
                mMovementControls.SetNextPositionProperties(entry.Properties, nextStepIsSpecialAnimation);
            });

            currentVisualizationQueue.ThenDo(() => {
                mMovementControls.SpecialTransition(entry.Position.ToVector3(), introDiff, outroDiff, heightConquerType, () => OnWaypointReached(waitForCallback));
            });
            
            currentVisualizationQueue.Then(waitForCallback);

            if (ShouldQueueAdditionalVisualizationsNormally(step))
            {
                var performDetectionSystemAt = mVisualizationItemFactory.CreateDetectionSystemUpdateItem(entry.PerceptionResult);

                currentVisualizationQueue.Then(AdditionalVisualizations(step, entry.Visualizations, performDetectionSystemAt));
            }
        }
        
        private void MovementControlsUpdateStepAudioParameters()
        {
            mMovementControls.UpdateStepAudioParameters(mLocomotionParameters);
        }

        private bool ShouldQueueAdditionalVisualizationsNormally(int step)
        {
            return true;
        }

        private bool AnyHeightChange(float currentHeight, float linkHeight, float futureHeight)
        {
            // For example, with a threshold of 0.5, going from 0 over link 1 to cell 1 gives a
            // first difference of 1 and returns true. Going from 0 over link 0.3 to cell 0.6 gives
            // two differences of 0.3 and returns false, although the total rise is 0.6.
            var obstacleHeightThreshold = mObstacleThresholds.VincibleHeights.MinObstacleHeight;
            if (Math.Abs(linkHeight - currentHeight) > obstacleHeightThreshold)
            {
                return true;
            }

            if (Math.Abs(futureHeight - linkHeight) > obstacleHeightThreshold)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Bound into waypoint and transition callbacks; finishing the wait item releases the queue
        /// blocked on it.
        /// </summary>
        private void OnWaypointReached(WaitForCallbackVisualizationItem waitForCallbackVisualizationItem)
        {
            waitForCallbackVisualizationItem?.Finish();
        }

        /// <summary>
        /// Wraps the step's visualizations in their own queue. It sets animator speed to 0, queues
        /// each visualization followed by destroying its timeline container, then the given items,
        /// then sets speed back to 1.
        /// </summary>
        private IVisualizationItem AdditionalVisualizations(int step, IEnumerable<IdentifiableVisualization> identifiableVisualizations, IVisualizationItem items, bool changeAnimatorSpeed = true)
        {
            // With no visualizations the step's items play alone, without halting the animator.
            if (!identifiableVisualizations.Any()) return items;
            var queue = new VisualizationQueue(string.Format("step: {0}/{1}", step + 1, mPath.Count));

            if (changeAnimatorSpeed)
            {
                queue.Then(mVisualizationItemFactory.CreateMovementSpeedChangeVisualization(mEntity, 0));
            }

            foreach (var visualization in identifiableVisualizations)
            {
                queue.Then(visualization.Visualization);

                // Empty GUID is used to prevent certain effects from being stopped immediately.
                if (visualization.Id != Guid.Empty)
                {
                    queue.Then(new DestroyTimelineContainerVisualizationItem(mTimelineController, visualization.Id));
                }
            }
            
            queue.Then(items);

            if (changeAnimatorSpeed)
            {
                queue.Then(mVisualizationItemFactory.CreateMovementSpeedChangeVisualization(mEntity, 1));
            }
            return queue;
        }
    }
}
