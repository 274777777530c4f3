/*
 * Keeps a set of tile highlighters in step with the pointer's grid cell and the active entity.
 * Pointer cell changes, reachable range changes and skill changes all run UpdateHighlighting. That
 * method clears every highlighter and then, unless SuppressHighlighting objects, has each one
 * highlight the last pointer cell for the active entity. The controller starts paused, so nothing
 * is drawn until Resume; Pause clears the highlighters, and Dispose detaches the three
 * subscriptions made in the constructor.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Selection;
using RENSAREN.UnityCommons;

namespace RENSAREN.Client.Visualization.Picker {
    public class MoveTargetTileHighlightingController : AScreenshotModeAware, IHighlightingController {
        private readonly IActiveEntity mActiveEntity;

        private readonly IPointerTracker mPointerTracker;
        private readonly List<ITileHighlighter> mTileHighlighters;
        /// <summary>
        /// Stays null until the first pointer change. It is kept so that range and skill events can
        /// redraw at the last known cell.
        /// </summary>
        private PointerPosition mLastPosition;
        private readonly IDisposable mCellPositionSubscription;
        /// <summary>
        /// Starts true, so Resume must be called before anything is highlighted.
        /// </summary>
        private bool mPaused = true;

        public MoveTargetTileHighlightingController(IPointerTracker pointerTracker, IActiveEntity activeEntity,
            params ITileHighlighter[] tileHighlighters) {
            mPointerTracker = pointerTracker;
            mTileHighlighters = new List<ITileHighlighter>(tileHighlighters);
            mActiveEntity = activeEntity;

            // The returned subscription is kept, so Dispose removes this handler from the pointer
            // tracker.
            mCellPositionSubscription = mPointerTracker.CellPositionChanges.Subscribe(OnCellPositionChanged);
            mActiveEntity.OnReachableRangesChanged += OnActiveEntityReachableRangesChanged;
            mActiveEntity.ActiveSkill.OnActiveSkillChanged += OnActiveSkillChanged;
        }

        public void Pause() {
            mPaused = true;
            foreach (ITileHighlighter tileHighlighter in mTileHighlighters) {
                tileHighlighter.Clear();
            }
        }

        public void Resume() {
            mPaused = false;
            UpdateHighlighting();
        }

        public void Initialize(ISelection selection) {
            // ignore
        }

        public void Dispose() {
            mCellPositionSubscription.Dispose();
            mActiveEntity.OnReachableRangesChanged -= OnActiveEntityReachableRangesChanged;
            mActiveEntity.ActiveSkill.OnActiveSkillChanged -= OnActiveSkillChanged;
        }

        private void OnActiveSkillChanged(object sender, EventArgs e) {
            UpdateHighlighting();
        }

        private void OnCellPositionChanged(PointerPosition newPosition) {
            mLastPosition = newPosition;
            UpdateHighlighting();
        }

        private void OnActiveEntityReachableRangesChanged(object sender, EventArgs args) {
            UpdateHighlighting();
        }

        /// <summary>
        /// Clearing comes before the checks, so stale highlights disappear even when the new state
        /// is suppressed.
        /// </summary>
        private void UpdateHighlighting() {
            foreach (ITileHighlighter tileHighlighter in mTileHighlighters) {
                tileHighlighter.Clear();
            }

            if (SuppressHighlighting()) {
                return;
            }

            foreach (ITileHighlighter tileHighlighter in mTileHighlighters) {
                tileHighlighter.Highlight(mLastPosition.Cell, mActiveEntity);
            }
        }

        /// <summary>
        /// The order matters: mLastPosition is tested for null before IsOnGrid and Cell are read
        /// from it.
        /// </summary>
        private bool SuppressHighlighting() {
            if (mPaused) {
                return true;
            }

            if (mLastPosition == null) {
                return true;
            }

            if (mActiveEntity.IsControlledByMyPlayer == false) {
                return true;
            }

            if (mActiveEntity.ReachableRanges == null) {
                return true;
            }

            if (mLastPosition.IsOnGrid == false) {
                return true;
            }

            // restrict to moving only on selected skill
            if (mLastPosition.Cell.IsBlockedForMovement(mActiveEntity.Entity) && mActiveEntity.ActiveSkill.Skill == null) {
                return true;
            }

            return InScreenshotMode;
        }
    }
}
