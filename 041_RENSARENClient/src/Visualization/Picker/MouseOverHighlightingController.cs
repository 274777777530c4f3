/*
 * Decides which entity and which skill evaluation the entity highlighters show as the pointer
 * moves. Pointer changes, active skill changes and selected item changes all lead into one
 * recalculation. That recalculation reports the hovered entity to the selection, lets two freezers
 * hold the current highlights, and clears everything when highlighting is suppressed; otherwise it
 * passes the entity and evaluation to every highlighter. Initialize must run after construction
 * and before any of those events fire or Dispose is called, because the selection and freezers are
 * only created there.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker.Highlighting;

namespace RENSAREN.Client.Visualization.Picker
{
    public class MouseOverHighlightingController : IHighlightingController
    {

        private readonly IActiveEntity mActiveEntity;
        private readonly IEntityHighlighter[] mEntityHighlighters;
        /// <summary>
        /// Null until the first pointer event; SuppressHighlighting and the evaluation methods
        /// treat null as having no position.
        /// </summary>
        private PointerPosition mLastPosition;
        /// <summary>
        /// While true, every recalculation clears the highlights.
        /// </summary>
        private bool mPaused;
        private ISelection mSelection;
        private HighlightFreezer mFriendlyFreezer;
        private HighlightFreezer mEnemyFreezer;
        private readonly IDisposable mPointerSubscription;

        public MouseOverHighlightingController(IActiveEntity activeEntity, IPointerTracker pointerTracker, params IEntityHighlighter[] entityHighlighters)
        {
            mActiveEntity = activeEntity;
            mEntityHighlighters = entityHighlighters;
            // The pointer subscription is removed in Dispose.
            mPointerSubscription = pointerTracker.PointerPositionChanges.Subscribe(OnPointerPositionChanged);
            mActiveEntity.ActiveSkill.OnActiveSkillChanged += OnActiveSkillChanged;
            mActiveEntity.OnSelectedItemChanged += OnSelectedItemChanged;
        }

        private void OnSelectedItemChanged(object sender, EventArgs e)
        {
            Update();
        }

        public void Pause()
        {
            mPaused = true;
            Update();
        }

        public void Resume()
        {
            mPaused = false;
            Update();
        }

        public void Initialize(ISelection selection)
        {
            mSelection = selection;
            foreach (var entityHighlighter in mEntityHighlighters)
            {
                entityHighlighter.Initialize(mSelection);
            }
            mSelection.CurrentTarget.OnTargetChanged += OnTargetChanged;
            // The enemy freezer is built with a test for the attack skill mode and the friendly
            // one with a test for friendly selection.
            mEnemyFreezer = new HighlightFreezer(skillMode => skillMode == SkillMode.Attack);
            mFriendlyFreezer = new HighlightFreezer(skillMode => skillMode == SkillMode.SelectFriendly);
            mFriendlyFreezer.Initialize(selection);
            mEnemyFreezer.Initialize(selection);
        }

        private void OnTargetChanged(object sender, EventArgs e)
        {
            var target = mSelection.CurrentTarget.VisualEntity;
            // Only targets recorded as successful for the active skill are highlighted, at the
            // position stored with them; any other target leaves the highlights unchanged.
            if (target != null && mSelection.ActiveEntity.ActiveSkill.SuccessfullTargets.TryGetValue(target, out var targetPosition))
            {
                foreach (var highlighter in mEntityHighlighters)
                {
                    highlighter.Highlight(target, targetPosition);
                }
            }
        }

        /// <summary>
        /// Undoes every subscription made in the constructor and in Initialize, and disposes the
        /// highlighters and freezers.
        /// </summary>
        public void Dispose()
        {
            mPointerSubscription.Dispose();
            foreach (var entityHighlighter in mEntityHighlighters)
            {
                entityHighlighter.Dispose();
            }
            mFriendlyFreezer.Dispose();
            mEnemyFreezer.Dispose();
            mSelection.CurrentTarget.OnTargetChanged -= OnTargetChanged;
            mActiveEntity.ActiveSkill.OnActiveSkillChanged -= OnActiveSkillChanged;
            mActiveEntity.OnSelectedItemChanged -= OnSelectedItemChanged;
        }

        private void OnPointerPositionChanged(PointerPosition newPosition)
        {
            // An event equal to the last position is dropped, so highlighters are not rebuilt for
            // an unchanged pointer.
            if (newPosition.Equals(mLastPosition))
            {
                return;
            }
            mLastPosition = newPosition;
            Update();
        }

        private void OnActiveSkillChanged(object sender, EventArgs args)
        {
            Update();
        }

        /// <summary>
        /// With a target entity present, only pausing or an active entity not controlled by this
        /// player suppresses highlights. Without one, the pointer must also be on the grid or on
        /// the world map.
        /// </summary>
        private bool SuppressHighlighting()
        {
            var targetOnSameCell = mSelection.CurrentTarget.Entity != null;
            if (targetOnSameCell)
            {
                return mPaused || !mActiveEntity.IsControlledByMyPlayer;
            }
            return mPaused ||
                   !mActiveEntity.IsControlledByMyPlayer ||
                   mLastPosition == null ||
                   !(mLastPosition.IsOnGrid || mLastPosition.IsOnWorldMap);
        }

        private void Update()
        {
            CalculateTargetEntites();
        }

        private void Clear()
        {
            foreach (var entityHighlighter in mEntityHighlighters)
            {
                entityHighlighter.Clear();
            }
            mFriendlyFreezer.Clear();
            mEnemyFreezer.Clear();
        }


        /// <summary>
        /// Each early return below leaves the current highlights as they are instead of clearing
        /// them.
        /// </summary>
        private void CalculateTargetEntites()
        {
            IVisualEntity tileHighlightPosition = null;
            var entityToHighlight = EvaluateTarget();
            /*When a user hovers over an entity directly we know exactly what a viewer is expecting.*/
            if (entityToHighlight != null)
            {
                tileHighlightPosition = entityToHighlight as IVisualEntity;
            }

            /*Every visual representation of an active entity is learning the active entity, that a user is currently hovering over this agent.
             * In this context the agent is reacting correctly by either displaying its health bar or during PathFinding preview displaying that there would be a visual identification event. */
            if (mSelection != null)
            {
                // Also called with null, so moving off an entity clears the hovered state.
                mSelection.SetHoveredEntity(tileHighlightPosition);
            }
            // While the friendly freezer reports frozen, hovering an entity of another team
            // changes nothing; the next check does the same for same-team entities while the enemy
            // freezer is frozen.
            if (mFriendlyFreezer.IsFreezed.Value &&
                tileHighlightPosition != null &&
                mSelection != null &&
                !tileHighlightPosition.Entity.IsSameTeamAs(mSelection.ActiveEntity.Entity))
            {
                return;
            }
            if (mEnemyFreezer.IsFreezed.Value &&
                tileHighlightPosition != null &&
                mSelection != null &&
                tileHighlightPosition.Entity.IsSameTeamAs(mSelection.ActiveEntity.Entity))
            {
                return;
            }

            if (SuppressHighlighting())
            {
                Clear();
                return;
            }

            // A stored mouse evaluation from the active skill takes precedence over computing a
            // fresh one here.
            ActivityEvaluationResult evaluation = null;
            if (mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult != null)
            {
                evaluation = mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult;
                // If the pointer is over no entity, or over a character that is not targetable,
                // the highlight stays on the current target's entity.
                if (mSelection.CurrentTarget.VisualEntity != null && (tileHighlightPosition == null || (tileHighlightPosition.CharacterViewModel != null && !tileHighlightPosition.CharacterViewModel.IsTargetable.Value)))
                {
                    tileHighlightPosition = mSelection.CurrentTarget.VisualEntity as IVisualEntity;
                }
            }
            else
            {
                evaluation = EvaluateTargetPosition();
            }
            foreach (var highlighter in mEntityHighlighters)
            {
                highlighter.Highlight(tileHighlightPosition, evaluation);
            }
        }

        private IGenericVisualEntity EvaluateTarget()
        {
            if (mLastPosition == null)
            {
                return null;
            }
            return mLastPosition.VisualEntity;
        }

        /// <summary>
        /// AoE and position skills evaluate the hovered cell, but only when the pointer is on the
        /// grid. Other skills evaluate the hovered entity at its grid position, provided it has not
        /// despawned. Every other case returns null.
        /// </summary>
        private ActivityEvaluationResult EvaluateTargetPosition()
        {
            if (mLastPosition == null)
            {
                return null;
            }
            var pickSelection = mSelection.ActiveEntity;
            if (pickSelection.ActiveSkill.IsAoESkill || pickSelection.ActiveSkill.IsPositionSkill)
            {
                if (mLastPosition.IsOnGrid)
                {
                    var valid = pickSelection.SelectionWithinBounds(mLastPosition.CellCoordinate);
                    var resultAoE = pickSelection.ActiveSkill.EvaluateTargetPosition(mLastPosition.CellCoordinate, null);
                    // The bounds check is made separately and stored on the evaluation result.
                    resultAoE.SelectionWithinBounds = valid;
                    return resultAoE;
                }
            }
            else
            {
                if (mLastPosition.VisualEntity != null && !mLastPosition.VisualEntity.Entity.IsAgentDespawned())
                {
                    var gridPosition = mLastPosition.VisualEntity.Entity.GetAgentGridPosition();
                    var target = mLastPosition.VisualEntity.Entity;
                    return pickSelection.ActiveSkill.EvaluateTargetPosition(gridPosition, target);
                }
            }
            return null;
        }
    }
}
