/*
 * Drives the targeting highlights for the active entity's skill from pointer movement and target
 * changes. Pointer updates arrive through the subscription made in the constructor. Each new
 * position is stored and triggers a recompute that, unless frozen or suppressed, sets the hovered
 * entity on the selection, evaluates the skill against the hovered cell or entity, and passes the
 * result to every highlighter. Initialize must be called with a selection before pointer events
 * arrive, because the recompute reads the freezer it creates. Dispose releases the pointer
 * subscription, the highlighters, the freezer and the target handler.
 */
using System;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker.Highlighting;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization.Picker
{
    public class ActiveTargetHighlightingController : IHighlightingController
    {
        private readonly IActiveEntity mActiveEntity;
        private readonly IEntityHighlighter[] mEntityHighlighters;

        /// <summary>
        /// Last pointer position seen, read by EvaluateTarget and EvaluateTargetPosition.
        /// </summary>
        private PointerPosition mLastPosition;

        /// <summary>
        /// When true, SuppressHighlighting returns true and each recompute clears all highlights.
        /// </summary>
        private bool mPaused;
        private ISelection mSelection;
        private HighlightFreezer mFreezer;
        private readonly IDisposable mPointerSubscription;

        public ActiveTargetHighlightingController(IActiveEntity activeEntity, IPointerTracker pointerTracker, params IEntityHighlighter[] entityHighlighters)
        {
            mActiveEntity = activeEntity;
            mEntityHighlighters = entityHighlighters;
            // The pointer subscription is removed in Dispose.
            mPointerSubscription = pointerTracker.PointerPositionChanges.Subscribe(OnPointerPositionChanged);
        }

        public void Pause()
        {
            mPaused = true;
            // Recomputes at once, so highlights clear on pause without waiting for the pointer to
            // move.
            Update();
        }

        public void Resume()
        {
            mPaused = false;
            // Recomputes at once, so highlights come back on resume without a pointer move.
            Update();
        }

        public void Initialize(ISelection selection)
        {
            mSelection = selection;

            foreach (var entityHighlighter in mEntityHighlighters)
                entityHighlighter.Initialize(mSelection);

            mSelection.CurrentTarget.OnTargetChanged += OnTargetChanged;

            // The freeze predicate ignores its skill-mode argument and only tests whether the
            // selection currently has a target entity.
            mFreezer = new HighlightFreezer(skillMode => mSelection.CurrentTarget.Entity != null);
            mFreezer.Initialize(selection);
        }

        public void Dispose()
        {
            mPointerSubscription.Dispose();
            foreach (var entityHighlighter in mEntityHighlighters)
                entityHighlighter.Dispose();

            mFreezer.Dispose();

            mSelection.CurrentTarget.OnTargetChanged -= OnTargetChanged;
        }

        private void OnSelectedItemChanged(object sender, EventArgs e)
        {
            Update();
        }

        private void OnTargetChanged(object sender, EventArgs e)
        {
            var visualEntity = mSelection.CurrentTarget.VisualEntity;
            ActivityEvaluationResult activityTargetResult;
            // Highlights only when the new target is among the active skill's successful targets;
            // otherwise the current highlights are left as they are.
            if (visualEntity != null && mSelection.ActiveEntity.ActiveSkill.SuccessfullTargets.TryGetValue(visualEntity, out activityTargetResult))
            {
                foreach (var entityHighlighter in mEntityHighlighters)
                    entityHighlighter.Highlight(visualEntity, activityTargetResult);
            }
        }

        private void OnPointerPositionChanged(PointerPosition newPosition)
        {
            // A repeated identical position causes no re-evaluation.
            if (newPosition.Equals(mLastPosition))
                return;

            mLastPosition = newPosition;
            Update();
        }

        private void OnActiveSkillChanged(object sender, EventArgs args)
        {
            Update();
        }

        private bool SuppressHighlighting()
        {
            // Suppressed when paused, when this player does not control the active entity, before
            // Initialize, or when the selection has no current target visual. mSelection is
            // null-checked before its target is read.
            return mPaused || !mActiveEntity.IsControlledByMyPlayer || mSelection == null || mSelection.CurrentTarget.VisualEntity == null;
        }

        private void Update()
        {
            CalculateTargetEntites();
        }

        private void Clear()
        {
            foreach (var entityHighlighter in mEntityHighlighters)
                entityHighlighter.Clear();

            mFreezer.Clear();
        }

        private void CalculateTargetEntites()
        {
            // A frozen highlight is left exactly as it is, neither cleared nor re-evaluated.
            if (mFreezer.IsFreezed.Value)
                return;
	        
            if (SuppressHighlighting())
            {
                Clear();
                return;
            }

            var visualEntity = EvaluateTarget() as IVisualEntity;
            if (mSelection != null)
                mSelection.SetHoveredEntity(visualEntity);

            // If the skill already holds a pointer evaluation, that result is used together with
            // the selection's current target instead of the hovered entity. Otherwise the target
            // position is evaluated afresh.
            ActivityEvaluationResult activityTargetResult = null;
            if (mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult != null)
            {
                activityTargetResult = mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult;
                visualEntity = mSelection.CurrentTarget.VisualEntity as IVisualEntity;

            }
            else
            {
                activityTargetResult = EvaluateTargetPosition();
            }
            foreach (var entityHighlighter in mEntityHighlighters)
                entityHighlighter.Highlight(visualEntity, activityTargetResult);
        }

        private IGenericVisualEntity EvaluateTarget()
        {
            // Both branches return the entity under the pointer, so the result is that entity or
            // null.
            if (mActiveEntity.ActiveSkill.Skill != null)
                return mLastPosition.VisualEntity;
            if (mLastPosition.VisualEntity != null)
                return mLastPosition.VisualEntity;
            return null;
        }

        private ActivityEvaluationResult EvaluateTargetPosition()
        {
            // Null before any pointer update has arrived.
            if (mLastPosition == null)
                return null;
            var activeEntity = mSelection.ActiveEntity;
            // Area and position skills are evaluated at the pointer's grid cell, and only when the
            // pointer is on the grid. Other skills need a non-despawned entity under the pointer
            // and are evaluated at that entity's grid position, with the entity as target.
            if (activeEntity.ActiveSkill.IsAoESkill || activeEntity.ActiveSkill.IsPositionSkill)
            {
                if (mLastPosition.IsOnGrid)
                {
                    var selectionWithinBounds = activeEntity.SelectionWithinBounds(mLastPosition.CellCoordinate);
                    var lastMousePositionEvaluatorResult = activeEntity.ActiveSkill.EvaluateTargetPosition(mLastPosition.CellCoordinate, null);
                    // The bounds check is attached to the evaluation, so highlighters receive both
                    // in one object.
                    lastMousePositionEvaluatorResult.SelectionWithinBounds = selectionWithinBounds;
                    return lastMousePositionEvaluatorResult;
                }
            }
            else if (mLastPosition.VisualEntity != null && !mLastPosition.VisualEntity.Entity.IsAgentDespawned())
            {
                var targetPosition = mLastPosition.VisualEntity.Entity.GetAgentGridPosition();
                Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity entity = mLastPosition.VisualEntity.Entity;
                ActivityEvaluationResult evaluateConfirmedTargetPosition = activeEntity.ActiveSkill.EvaluateTargetPosition(targetPosition, entity);
                return evaluateConfirmedTargetPosition;
            }

            return null;
        }
    }
}
