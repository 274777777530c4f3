/*
 * Shows a single cursor object at the area-of-effect anchor. It uses the anchor prefab when the
 * skill evaluation succeeded and the invalid prefab otherwise. The cursor exists only between
 * Visualize and Clear, and while it exists, ground-plane position events from the drag controller
 * move it. Dispose clears the cursor, unsubscribes from the drag controller and disposes it.
 */
using System;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.UnityCommons.Interfaces.Input.Utility;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker
{
    public class AreaOfEffectAnchorVisualization : IAoESkillSelectionVisualizationPart
    {
        private readonly ICellDragController mDragController;
        private readonly Interfaces.Visualization.Picker.IPrefabFactory mPrefabFactory;
        private readonly IRuntimeGrid mGrid;

        private GameObject mCursor;
        /// <summary>
        /// True while a cursor exists; position updates and Clear do nothing without one.
        /// </summary>
        private bool Enabled => mCursor != null;

        public AreaOfEffectAnchorVisualization(ICellDragController dragController, Interfaces.Visualization.Picker.IPrefabFactory prefabFactory, IRuntimeGrid grid)
        {
            mDragController = dragController;
            mPrefabFactory = prefabFactory;
            mGrid = grid;

            // Subscribed for the whole lifetime of this object and removed again in Dispose.
            mDragController.OnPlanePositionChanged += UpdatePosition;
        }

        public void Visualize(AoESkillSelectionVisualizationParameters visualizationParameters)
        {
            Clear();
            mCursor = mPrefabFactory.CreateGameObjectFromPrefab(
                visualizationParameters.SkillEvaluationResult.WasRunSuccessfully
                    ? visualizationParameters.Skill.AreaOfEffectAnchorPrefab
                    : visualizationParameters.Skill.AreaOfEffectInValidPrefab);
            // Places the new cursor at once at the anchor cell's world coordinates, instead of
            // waiting for the next drag event.
            UpdatePosition(this,
                           new GroundPlaneEventArgs(mGrid.MapToWorldCoordinates(visualizationParameters.AnchorPosition)));
        }

        public void Clear()
        {
            if (!Enabled) return;
            // The cursor is deactivated before immediate destruction, and then the reference is
            // dropped so Enabled turns false.
            mCursor.SetActive(false);
            UnityEngine.Object.DestroyImmediate(mCursor);
            mCursor = null;
        }

        private void UpdatePosition(object sender, GroundPlaneEventArgs mouseActionEventArgs)
        {
            if (!Enabled) return;
            // The plane position's X and Y become world X and Z, and the cursor is raised 0.1
            // above the ground.
            mCursor.transform.position = new Vector3(mouseActionEventArgs.Position.X, 0.1f, mouseActionEventArgs.Position.Y);
        }

        public void Dispose()
        {
            Clear();
            mDragController.OnPlanePositionChanged -= UpdatePosition;
            mDragController.Dispose();
        }
    }
}
