/*
 * Keeps an ordered list of selected grid coordinates and raises OnSelectionChanged after every
 * mutating call, whether or not the list actually changed. Add, Remove and Toggle take an
 * extendSelection flag that decides whether the existing selection is kept or replaced. Union adds
 * a cell only when it is absent, and FilterSelection keeps only the cells that match a predicate.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public class Selection : IEnumerable<IntVector2D>
    {
        private List<IntVector2D> mSelectedCells;
        /// <summary>
        /// Backs the explicit OnSelectionChanged accessors; it stays null until a handler
        /// subscribes, which InvokeOnSelectionChanged checks for.
        /// </summary>
        private System.EventHandler mOnSelectionChangedDelegate;

        public Selection()
        {
            mSelectedCells = new List<IntVector2D>();
        }

        public event System.EventHandler OnSelectionChanged
        {
            add { mOnSelectionChangedDelegate += value; }
            remove { mOnSelectionChangedDelegate -= value; }
        }

        public bool HasAny
        {
            get { return mSelectedCells.Any(); }
        }

        public bool IsSelected(int x, int y)
        {
            return mSelectedCells.Any(c => c.X == x && c.Y == y);
        }

        public bool IsSelected(IntVector2D gridCoordinates)
        {
            return IsSelected(gridCoordinates.X, gridCoordinates.Y);
        }

        /// <summary>
        /// Without extendSelection and with several cells selected, the selection collapses to just
        /// this cell; otherwise only this cell is removed, if it is present.
        /// </summary>
        public void Remove(IntVector2D gridCoordinates, bool extendSelection)
        {
            if (!extendSelection && mSelectedCells.Count > 1)
            {
                mSelectedCells.Clear();
                mSelectedCells.Add(gridCoordinates);
            }
            else
                mSelectedCells.Remove(gridCoordinates);

            InvokeOnSelectionChanged();
        }

        public void Add(IntVector2D gridCoordinates, bool extendSelection)
        {
            if (!extendSelection)
                mSelectedCells.Clear();
            mSelectedCells.Add(gridCoordinates);

            InvokeOnSelectionChanged();
        }

        /// <summary>
        /// Unlike Add, skips cells that are already selected, so repeated calls add no duplicates.
        /// </summary>
        public void Union(IntVector2D gridCoordinates)
        {
            if (!IsSelected(gridCoordinates))
                Add(gridCoordinates, true);
        }

        /// <summary>
        /// A selected cell goes through Remove, so a non-extending toggle of one of several
        /// selected cells leaves only that cell selected.
        /// </summary>
        public void Toggle(IntVector2D gridCoordinates, bool extendSelection)
        {
            if (IsSelected(gridCoordinates))
                Remove(gridCoordinates, extendSelection);
            else
                Add(gridCoordinates, extendSelection);
        }

        /// <summary>
        /// Replaces the list with a filtered copy; for cells (1, 1) and (2, 2) and the predicate X
        /// &gt; 1, only (2, 2) remains.
        /// </summary>
        public void FilterSelection(System.Predicate<IntVector2D> predicate)
        {
            mSelectedCells = new List<IntVector2D>(mSelectedCells.Where(c => predicate(c)));
            InvokeOnSelectionChanged();
        }

        public void Clear()
        {
            mSelectedCells.Clear();
            InvokeOnSelectionChanged();
        }

        private void InvokeOnSelectionChanged()
        {
            if (mOnSelectionChangedDelegate != null)
                mOnSelectionChangedDelegate(this, System.EventArgs.Empty);
        }

        public IEnumerator<IntVector2D> GetEnumerator()
        {
            return mSelectedCells.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
