/*
 * Tracks a rectangle of grid cells spanned by a Start corner and an End corner given in any order.
 * OnValueChanged is raised whenever a corner really changes or the area is disabled. With both
 * corners at (-1, -1) the area is disabled, IsInArea returns false and AddTo does nothing.
 * Otherwise AddTo copies every cell of the rectangle into a Selection.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public class SelectionArea
    {
        private static readonly IntVector2D sDisabledPosition = new IntVector2D(-1, -1);

        private IntVector2D mStart;
        private IntVector2D mEnd;
        private System.EventHandler mOnValueChangedDelegate;

        public SelectionArea()
        {
            mStart = sDisabledPosition;
            mEnd = sDisabledPosition;
        }

        public event System.EventHandler OnValueChanged
        {
            add { mOnValueChangedDelegate += value; }
            remove { mOnValueChangedDelegate -= value; }
        }

        public IntVector2D Start
        {
            get { return mStart; }
            set
            {
                // Assigning an equal value raises no event.
                if (mStart == value)
                    return;
                mStart = value;
                InvokeOnValueChanged(EventArgs.Empty);
            }
        }

        public IntVector2D End
        {
            get { return mEnd; }
            set
            {
                if (mEnd == value)
                    return;
                mEnd = value;
                InvokeOnValueChanged(EventArgs.Empty);
            }
        }

        private void InvokeOnValueChanged(EventArgs args)
        {
            if (mOnValueChangedDelegate != null)
                mOnValueChangedDelegate(this, args);
        }

        /// <summary>
        /// Resets both corners to the sentinel and raises one event, or does nothing if the area is
        /// already disabled.
        /// </summary>
        public void Disable()
        {
            if (IsDisabled())
                return;

            mStart = sDisabledPosition;
            mEnd = sDisabledPosition;
            InvokeOnValueChanged(EventArgs.Empty);
        }

        public bool IsInArea(int x, int y)
        {
            if (IsDisabled())
                return false;

            // Corners are normalized first: Start (5, 2) and End (3, 4) give X 3..5 and Y 2..4, so
            // (4, 3) is inside, and cells on the border also count.
            int minX = Math.Min(mStart.X, mEnd.X);
            int maxX = Math.Max(mStart.X, mEnd.X);
            int minY = Math.Min(mStart.Y, mEnd.Y);
            int maxY = Math.Max(mStart.Y, mEnd.Y);

            return (minX <= x && x <= maxX && minY <= y && y <= maxY);
        }

        public void AddTo(Selection selection)
        {
            if (IsDisabled())
                return;

            int minX = Math.Min(mStart.X, mEnd.X);
            int maxX = Math.Max(mStart.X, mEnd.X);
            int minY = Math.Min(mStart.Y, mEnd.Y);
            int maxY = Math.Max(mStart.Y, mEnd.Y);

            // Adds with extendSelection true so the prior selection is kept; each Add raises its
            // own event, so a 3 by 3 area raises nine.
            for (int x = minX; x <= maxX; x++)
            {
                for (int y = minY; y <= maxY; y++)
                    selection.Add(new IntVector2D(x, y), true);
            }
        }

        /// <summary>
        /// The area is disabled only when both corners equal the sentinel; moving just one corner
        /// makes it active again.
        /// </summary>
        private bool IsDisabled()
        {
            return Start == sDisabledPosition && End == sDisabledPosition;
        }
    }
}
