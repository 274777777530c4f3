/*
 * Highlights the cover around the grid cell under the pointer for the active entity. Each change
 * of pointer cell stores the position and rebuilds the highlight: it clears first, then draws only
 * when highlighting is not suppressed and the cell has neighbouring cover. Pause clears
 * immediately, and Resume redraws from the last stored position. Screenshot mode, from the base
 * class, also suppresses drawing.
 */
namespace RENSAREN.Client.Visualization.Picker
{
    using System;
    using System.Linq;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
    using RENSAREN.Client.Selection;
    using UnityCommons;

    public class CoverHighlightingController : AScreenshotModeAware, IHighlightingController
    {
        #region Construction


        public CoverHighlightingController(IPointerTracker pointerTracker, IActiveEntity activeEntity, IRuntimeGrid grid, ICoverHighlighter coverHighlighter, EntitySystem entitySystem)
        {
            mPointerTracker = pointerTracker;
            mActiveEntity = activeEntity;
            mGrid = grid;
            mCoverHighlighter = coverHighlighter;
            mEntitySystem = entitySystem;
            // Listens to cell changes rather than raw pointer moves. The subscription is
            // disposed in Dispose.
            mCellPositionSubscription = mPointerTracker.CellPositionChanges.Subscribe(OnCellPositionChanged);
        }

        #endregion

        #region Public

        public void Pause()
        {
            mPaused = true;
            // Clears directly so the highlight disappears at once, not on the next cell change.
            mCoverHighlighter.Clear();
        }

        public void Resume()
        {
            mPaused = false;
            UpdateHighlighting();
        }

        public void Initialize(ISelection selection)
        {
        }

        public void Dispose()
        {
            mCellPositionSubscription.Dispose();
        }

        #endregion

        #region Internal

        void OnCellPositionChanged(PointerPosition newPosition)
        {
            // The position is stored even while paused, so Resume redraws for the cell the pointer
            // is on now.
            mLastPosition = newPosition;
            UpdateHighlighting();
        }

        void UpdateHighlighting()
        {
            // Clearing first means a suppressed or cover-less cell leaves nothing behind from the
            // previous cell.
            mCoverHighlighter.Clear();

            if (SuppressHighlighting())
            {
                return;
            }

            // Materialised once so the sequence is not enumerated again for both Any and
            // Highlight.
            NeighbouringCover[] neighbouringCover =
                NeighbouringCover.GetNeighbouringCover(mGrid, mLastPosition.CellCoordinate).ToArray();

            if (!neighbouringCover.Any())
            {
                return;
            }

            mCoverHighlighter.Highlight(mGrid[mLastPosition.CellCoordinate], neighbouringCover, mActiveEntity.Entity);
        }

        bool SuppressHighlighting()
        {
            // The null and IsOnGrid checks must come before Cell is read. A cell blocked for the
            // active entity's movement gets no cover highlight.
            return mPaused ||
                   mLastPosition == null ||
                   !mLastPosition.IsOnGrid ||
                   mLastPosition.Cell.IsBlockedForMovement(mActiveEntity.Entity, null) ||
                   !mActiveEntity.IsControlledByMyPlayer ||
                   InScreenshotMode;
        }

        #endregion

        #region Fields


        readonly IActiveEntity mActiveEntity;
        readonly ICoverHighlighter mCoverHighlighter;
        readonly EntitySystem mEntitySystem;
        readonly IRuntimeGrid mGrid;

        readonly IPointerTracker mPointerTracker;
        readonly IDisposable mCellPositionSubscription;

        bool mPaused;
        PointerPosition mLastPosition;

        #endregion
    }
}
