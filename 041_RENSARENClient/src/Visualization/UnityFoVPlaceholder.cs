/*
 * Tracks the ids of the entities that currently see one grid cell. It calls the field-of-view
 * renderer only when the cell switches between seen and unseen.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Visualization.GameCamera;

namespace RENSAREN.Client.Visualization
{
    [IgnoreForCoverage]
    public class UnityFoVPlaceholder : IFoVPlaceholder
    {
        private readonly HashSet<int> mDetectors = new HashSet<int>();
        private readonly IFieldOfViewRenderer mFieldOfViewRenderer;
        private readonly IntVector2D mOwnPosition;
        /// <summary>
        /// Set by every AddSpotter and never cleared, so a cell stays marked as once seen after all
        /// spotters leave.
        /// </summary>
        private bool mWasOnceSeen;

        public UnityFoVPlaceholder(IFieldOfViewRenderer fieldOfViewRenderer, IntVector2D ownPosition)
        {
            mFieldOfViewRenderer = fieldOfViewRenderer;
            mOwnPosition = ownPosition;
        }

        private bool Visible => mDetectors.Count > 0;

        public void AddSpotter(int detector)
        {
            mWasOnceSeen = true;
            bool wasBeforeVisible = Visible;
            mDetectors.Add(detector);
            bool nowVisible = Visible;
            // Adding 5 to an empty set makes Visible true and calls SetCell; adding 7 afterwards
            // calls nothing, and a duplicate id is absorbed by the set.
            if (wasBeforeVisible != nowVisible)
            {
                UpdateVisibility();
            }
        }

        public void RemoveSpotter(int detector)
        {
            bool wasBeforeVisible = Visible;
            // Visible is read again after Remove, so removing 5 from {5, 7} keeps the cell visible
            // and skips the renderer; an absent id also returns here.
            if (!mDetectors.Remove(detector) || wasBeforeVisible == Visible)
            {
                return;
            }

            UpdateVisibility();
        }

        private void UpdateVisibility()
        {
            mFieldOfViewRenderer.SetCell(mOwnPosition, Visible, mWasOnceSeen);
        }
    }
}
