/*
 * Draws the grid-cell highlights that follow the pointer and the active skill by driving a set of
 * position highlighters. Pointer cell changes, stored mouse-position skill results and
 * active-skill updates all feed into UpdateHighlighting. UpdateHighlighting respects the freezers,
 * clears every highlighter, checks SuppressHighlighting and then gives each highlighter the same
 * cell and evaluation result. A target change instead draws directly at the target's grid
 * position. The constructor subscribes to the pointer and skill events, but the selection, the
 * busy binding and the freezers come from Initialize, which UpdateHighlighting and Dispose both
 * depend on.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
    public class GridCellHighlightingController : IHighlightingController, IDisposable
    {
        private const int QuickActionSkillId = 1376561;

        private readonly IRuntimeGrid mGrid;
        private readonly IPointerTracker mPointerTracker;
        private readonly RENSAREN.Client.Selection.IActiveEntity mActiveEntity;
        private readonly IPositionHighlighter[] mPositionHighlighters;
        /// <summary>
        /// Last pointer position reported by the tracker, null until the first report; it is stored
        /// even off the grid and world map and is read by suppression and by local evaluation.
        /// </summary>
        private PointerPosition mLastPosition;
        private bool mPaused;
        /// <summary>
        /// Mirrors selection.IsBusy through the binding set up in Initialize.
        /// </summary>
        private bool mIsBusy;
        /// <summary>
        /// Disposing it ends the pointer cell subscription made in the constructor.
        /// </summary>
        private IDisposable mHandle;

        /// <summary>
        /// While either freezer reports frozen, UpdateHighlighting leaves the current marks
        /// untouched.
        /// </summary>
        private HighlightFreezer mFriendlyFreezer;
        private HighlightFreezer mEnemyFreezer;

        private ISelection mSelection;
        private readonly BindingRepository mBindingRepository = new BindingRepository();

        /// <summary>
        /// Subscribes at once, before Initialize supplies the selection; the highlighters array is
        /// used for all drawing, clearing and disposal.
        /// </summary>
        public GridCellHighlightingController(IRuntimeGrid grid, IPointerTracker pointerTracker, RENSAREN.Client.Selection.IActiveEntity activeEntity, params IPositionHighlighter[] positionHighlighters)
        {
            mGrid = grid;
            mPointerTracker = pointerTracker;
            mActiveEntity = activeEntity;
            mPositionHighlighters = positionHighlighters;

            mHandle = mPointerTracker.CellPositionChanges.Subscribe(OnCellPositionChanged);

            mActiveEntity.ActiveSkill.OnMousePositionSkillResultChanged += OnMousePositionSkillResultChanged;
        }

        /// <summary>
        /// Must run before Dispose, and before any event reaches UpdateHighlighting, because it is
        /// the only place that sets mSelection and the freezers.
        /// </summary>
        public void Initialize(ISelection selection)
        {
            mSelection = selection;

            // Keeps mIsBusy in step with the selection's busy flag so SuppressHighlighting can
            // read it directly.
            mBindingRepository.Bind(selection.IsBusy, value => { mIsBusy = value; });
            mBindingRepository.Initialize();

            selection.CurrentTarget.OnTargetChanged += OnTargetChanged;
            selection.ActiveEntity.ActiveSkill.OnActiveSkillUpdated += OnActiveSkillUpdated;

            // Each freezer is keyed to one skill mode. Attacks freeze the enemy marks; SkillMode
            // has no item usage mode, so the friendly marks are never frozen.
            mEnemyFreezer = new HighlightFreezer(s => s == SkillMode.Attack);
            mFriendlyFreezer = new HighlightFreezer(s => false);

            mFriendlyFreezer.Initialize(selection);
            mEnemyFreezer.Initialize(selection);
        }

        /// <summary>
        /// Redraws for the new skill through the usual freeze and suppression path.
        /// </summary>
        private void OnActiveSkillUpdated(object sender, EventArgs e)
        {
            var target = mSelection.CurrentTarget.VisualEntity;

            UpdateHighlighting();
        }

        /// <summary>
        /// Losing the target resets both freezers. A new target is drawn at its agent grid
        /// position, but only if the active skill holds a successful result for it.
        /// </summary>
        private void OnTargetChanged(object sender, EventArgs e)
        {
            var newTarget = mSelection.CurrentTarget.VisualEntity;

            if (newTarget == null)
            {
                mFriendlyFreezer.Clear();
                mEnemyFreezer.Clear();
            }
            else
            {
                if (mSelection.ActiveEntity.ActiveSkill.SuccessfullTargets.TryGetValue(newTarget, out var activityEvaluationResult))
                {
                    // This path skips the freeze check, the clearing and SuppressHighlighting, so
                    // marks are added on top of whatever is already shown.
                    foreach (var highlighter in mPositionHighlighters)
                    {
                        highlighter.Highlight(mGrid, newTarget.Entity.GetAgentGridPosition(), activityEvaluationResult);
                    }
                }
            }
        }

        /// <summary>
        /// Clearing removes marks at once; later updates stay suppressed through mPaused unless the
        /// quick action skill is active.
        /// </summary>
        public void Pause()
        {
            mPaused = true;
            ClearHighlighting();
        }

        /// <summary>
        /// Redraws immediately so the pointer's current cell shows without waiting for the next
        /// move.
        /// </summary>
        public void Resume()
        {
            mPaused = false;
            UpdateHighlighting();
        }

        /// <summary>
        /// Undoes the subscriptions from the constructor and Initialize, then disposes the
        /// highlighters and freezers held by this controller.
        /// </summary>
        public void Dispose()
        {
            mHandle?.Dispose();
            mHandle = null;
            mActiveEntity.ActiveSkill.OnMousePositionSkillResultChanged -= OnMousePositionSkillResultChanged;
            mSelection.CurrentTarget.OnTargetChanged -= OnTargetChanged;
            mSelection.ActiveEntity.ActiveSkill.OnActiveSkillUpdated -= OnActiveSkillUpdated;
            foreach (var highlighter in mPositionHighlighters)
            {
                highlighter.Dispose();
            }

            mFriendlyFreezer.Dispose();
            mEnemyFreezer.Dispose();
        }

        private void OnMousePositionSkillResultChanged(object sender, EventArgs e)
        {
            UpdateHighlighting();
        }

        /// <summary>
        /// Resets both freezers as well as every highlighter.
        /// </summary>
        private void ClearHighlighting()
        {
            mEnemyFreezer.Clear();
            mFriendlyFreezer.Clear();
            foreach (var highlighter in mPositionHighlighters)
            {
                highlighter.Clear();
            }
        }

        /// <summary>
        /// A frozen state returns before anything is cleared, so frozen marks stay. Otherwise
        /// everything is cleared first, so a suppressed update ends with nothing drawn rather than
        /// stale marks.
        /// </summary>
        private void UpdateHighlighting()
        {
            if (mEnemyFreezer.IsFreezed.Value || mFriendlyFreezer.IsFreezed.Value)
            {
                return;
            }

            ClearHighlighting();

            if (SuppressHighlighting())
            {
                return;
            }

            UpdateHighlightingInternal();
        }

        /// <summary>
        /// Uses the skill's stored mouse-position result and its original target cell when one
        /// exists. Otherwise it evaluates the last pointer cell here, and with no pointer position
        /// yet it draws nothing. The result passed on can be null when EvaluateTarget finds no
        /// valid position.
        /// </summary>
        private void UpdateHighlightingInternal()
        {
            var cellPosition = IntVector2D.InvalidVector;
            ActivityEvaluationResult evaluationResult = null;
            if (mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult != null)
            {
                evaluationResult = mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult;
                cellPosition = evaluationResult.OriginalTargetPosition;
            }
            else
            {
                if (mLastPosition == null)
                {
                    return;
                }

                evaluationResult = EvaluateTarget();
                cellPosition = mLastPosition.CellCoordinate;
            }

            foreach (var highlighter in mPositionHighlighters)
            {
                highlighter.Highlight(mGrid, cellPosition, evaluationResult);
            }
        }

        /// <summary>
        /// Every report is stored, but only positions on the grid or world map trigger a redraw;
        /// moving off both leaves the previous marks in place.
        /// </summary>
        private void OnCellPositionChanged(PointerPosition newPosition)
        {
            mLastPosition = newPosition;

            if (newPosition.IsOnGrid || newPosition.IsOnWorldMap)
            {
                UpdateHighlighting();
            }
        }

        /// <summary>
        /// A true result means draw nothing. The quick action skill always draws, even when paused
        /// or busy.
        /// </summary>
        private bool SuppressHighlighting()
        {
            var mousePositionEvaluatorResult = mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult;

            if (mActiveEntity != null && mActiveEntity.ActiveSkill != null && mActiveEntity.ActiveSkill.Skill != null)
            {
                if (mActiveEntity.ActiveSkill.Skill.Id == QuickActionSkillId)
                {
                    return false;
                }
            }

            // Outside the quick action case, drawing needs all of these: not paused, not busy, no
            // stored result or a successful one, a player-controlled entity with reachable ranges,
            // and a pointer on the grid. Anything else falls through to true.
            if (!mPaused && !mIsBusy)
            {
                if (mousePositionEvaluatorResult == null || mousePositionEvaluatorResult.SkillWasSuccessful)
                {
                    if (mActiveEntity.IsControlledByMyPlayer && mActiveEntity.ReachableRanges != null && mLastPosition != null && mLastPosition.IsOnGrid)
                    {
                        // Even then, a cell blocked for the entity's movement is suppressed when
                        // no skill is active; hovering a wall with no skill shows nothing, while
                        // the same wall with a skill active still draws.
                        return mLastPosition.Cell.IsBlockedForMovement(mActiveEntity.Entity) && mActiveEntity.ActiveSkill.Skill == null;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Called only when no stored mouse-position result exists, so the result is normally
        /// evaluated here from the last pointer position.
        /// </summary>
        private ActivityEvaluationResult EvaluateTarget()
        {
            ActivityEvaluationResult evaluationResult = mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult;

            // Area and position skills are evaluated on the raw cell with no target entity, and
            // the result is tagged with whether that cell lies within the entity's selection
            // bounds.
            if (mActiveEntity.ActiveSkill.IsAoESkill || mActiveEntity.ActiveSkill.IsPositionSkill)
            {
                bool selectionWithinBounds = mActiveEntity.SelectionWithinBounds(mLastPosition.CellCoordinate);
                var result = evaluationResult ?? mActiveEntity.ActiveSkill.EvaluateTargetPosition(mLastPosition.CellCoordinate, null);
                // This writes onto the result object, which is the stored mouse-position result
                // when one exists.
                result.SelectionWithinBounds = selectionWithinBounds;
                return result;
            }
            else
            {
                // Other skills aim at the position of the entity under the pointer when there is
                // one, otherwise at the pointed cell; an invalid position yields null for the
                // highlighters.
                var position = mLastPosition.EntityPositionCell?.Position ?? mLastPosition.CellCoordinate;

                if (position.InValid)
                {
                    return null;
                }

                var targetEntity = mLastPosition.VisualEntity?.Entity;
                // On the world map the target can come from the graph node when no visual entity
                // is under the pointer.
                if (targetEntity == null && mLastPosition.IsOnWorldMap)
                {
                    targetEntity = mLastPosition.GraphNode?.Entity;
                }

                return evaluationResult ?? mActiveEntity.ActiveSkill.EvaluateTargetPosition(position, targetEntity);
            }
        }
    }
}
