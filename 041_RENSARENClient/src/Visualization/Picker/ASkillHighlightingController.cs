/*
 * Base class for skill-targeting highlight controllers. It redraws whenever the pointer reaches a
 * new position or when the active skill reports a changed mouse-position result. Subclasses
 * implement Update, and use SuppressHighlighting and EvaluateTarget to decide what to draw. The
 * constructor subscribes to both sources and Dispose detaches both. Pause and Resume flip a shared
 * flag and redraw at once, so subclasses can clear or restore their output.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Selection;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization.Picker
{
    public abstract class ASkillHighlightingController : IHighlightingController
    {
        protected readonly IActiveEntity ActiveEntity;
        /// <summary>
        /// Stays null until the first pointer change arrives, and SuppressHighlighting checks for
        /// that null.
        /// </summary>
        protected PointerPosition LastPosition;

        private readonly IDisposable mPointerTrackerSubscriber;

        private bool mPaused;

        protected ASkillHighlightingController(IActiveEntity activeEntity, IPointerTracker pointerTracker)
        {
            ActiveEntity = activeEntity;

            mPointerTrackerSubscriber = pointerTracker.PointerPositionChanges.Subscribe(OnPointerPositionChanged);
            ActiveEntity.ActiveSkill.OnMousePositionSkillResultChanged += OnMousePositionSkillResultChanged;
        }

        public void Initialize(ISelection selection)
        {
        }

        public virtual void Pause()
        {
            mPaused = true;
            Update();
        }

        public virtual void Resume()
        {
            mPaused = false;
            Update();
        }

        public virtual void Dispose()
        {
            mPointerTrackerSubscriber.Dispose();
            ActiveEntity.ActiveSkill.OnMousePositionSkillResultChanged -= OnMousePositionSkillResultChanged;
        }

        private void OnMousePositionSkillResultChanged(object sender, EventArgs e)
        {
            Update();
        }

        private void OnPointerPositionChanged(PointerPosition newPosition)
        {
            // A repeated position is ignored, so Update runs only when the pointer really moved.
            if (newPosition.Equals(LastPosition))
            {
                return;
            }

            LastPosition = newPosition;

            Update();
        }

        protected abstract void Update();

        protected virtual bool SuppressHighlighting()
        {
            // Highlighting is off while paused, when the local player does not control the entity,
            // before any position exists, or when the pointer is on neither the grid nor the world
            // map.
            return mPaused ||
                   !ActiveEntity.IsControlledByMyPlayer ||
                   LastPosition == null ||
                   (!LastPosition.IsOnGrid && !LastPosition.IsOnWorldMap);
        }

        /// <summary>
        /// Reads LastPosition without a null check, so call this only after SuppressHighlighting
        /// returned false.
        /// </summary>
        protected ActivityEvaluationResult EvaluateTarget()
        {
            ActivityEvaluationResult lastEvaluatorResult = ActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult;
            
            // Area and position skills evaluate the cell itself with no target entity. A cached
            // result is reused, and the bounds flag is written onto whichever result is returned.
            if (ActiveEntity.ActiveSkill.IsAoESkill || ActiveEntity.ActiveSkill.IsPositionSkill)
            {
                bool targetWithinMargin = ActiveEntity.SelectionWithinBounds(LastPosition.CellCoordinate);
                ActivityEvaluationResult evaluatorResult = lastEvaluatorResult ??
                                                           ActiveEntity.ActiveSkill.EvaluateTargetPosition(LastPosition.CellCoordinate, null);
                evaluatorResult.SelectionWithinBounds = targetWithinMargin;
                return evaluatorResult;
            }
            else
            {
                // The cell of the entity under the pointer is preferred, and the raw pointer cell
                // is the fallback.
                IntVector2D entityPosition =
                    LastPosition.EntityPositionCell?.Position ?? LastPosition.CellCoordinate;
                var target = LastPosition.VisualEntity?.Entity;
                if (target == null && LastPosition.IsOnWorldMap)
                {
                    target = LastPosition.GraphNode?.Entity;
                }

                // On the world map the cached result is bypassed and the target is always
                // evaluated afresh.
                if (LastPosition.IsOnWorldMap)
                {
                    return ActiveEntity.ActiveSkill.EvaluateTargetPosition(entityPosition, target);
                }

                return lastEvaluatorResult ??
                       ActiveEntity.ActiveSkill.EvaluateTargetPosition(entityPosition, target);
            }
        }
    }
}
