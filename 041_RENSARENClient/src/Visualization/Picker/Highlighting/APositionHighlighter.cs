/*
 * Base for highlighters that mark a single grid cell. Subclasses decide through
 * SuppressHighlighting whether a cell is marked. When a setup is supplied, one prefab instance is
 * created up front and reused: each accepted Highlight call moves it to the cell's world position
 * at the cell's height, tilts it to the surface below, and shows it. Clear only hides it. The
 * selection arrives later through Initialize and is kept for subclasses.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Extensions;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using Physics = RENSAREN.UnityCommons.Visualization.Utilities.Physics;

namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
    /**
     * Sets the position and if a prefab is set
     * positions the prefab to given position.
     */
    public abstract class APositionHighlighter : IPositionHighlighter
    {
        /// <summary>
        /// The visualization object is created only when a setup is given. With a null setup the
        /// highlighter still answers Highlight with true or false, but nothing is ever shown.
        /// </summary>
        protected APositionHighlighter(IPrefabFactory prefabFactory, IActiveEntity activeEntity, TileHighlighterSetup tileHighlighterSetup)
        {
            mPrefabFactory = prefabFactory;
            mActiveEntity = activeEntity;

            if(tileHighlighterSetup != null)
            {
                mVisualizationObject = mPrefabFactory.CreateGameObjectFromPrefab(tileHighlighterSetup.Prefab);
            }
        }

        public virtual bool Highlight(IRuntimeGrid grid, IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult)
        {
            // A suppressed call returns false before anything moves, so an object shown by an
            // earlier call stays where it was until Clear hides it.
            if (SuppressHighlighting(cellPosition, activityEvaluationResult))
            {
                return false;
            }

            if(mVisualizationObject != null)
            {
                var cell = grid[cellPosition];

                Vector3 cellWorldPosition = grid.MapToWorldCoordinates(cellPosition).ToVector3();
                cellWorldPosition.y = cell.Height;

                mVisualizationObject.transform.position = cellWorldPosition;

                // The ray starts 100 units above the cell and points straight down, so it can hit
                // the walkable grid collider even where the surface is higher than the cell's
                // stored height.
                var raycastResult = Physics.Instance.GetTopmostWalkableColliderHit(cellWorldPosition + new Vector3(0f, 100f, 0f), Vector3.down, Layer.GridCollider);

                // With no hit the normal falls back to world up, and FromToRotation(up, up) leaves
                // the object unrotated.
                Vector3 normal = raycastResult == null ? Vector3.up : raycastResult.RaycastHit.normal;
                mVisualizationObject.transform.localRotation = Quaternion.FromToRotation(Vector3.up, normal);

                mVisualizationObject.SetActive(true);
            }
            return true;
        }

        public virtual void Clear()
        {
            if(mVisualizationObject != null)
            {
                mVisualizationObject.SetActive(false);
            }
        }

        public virtual void Initialize(ISelection selection)
        {
            mSelection = selection;
        }

        public virtual void Dispose()
        {
            
        }

        /// <summary>
        /// Returning true makes Highlight report false and leave the object untouched.
        /// </summary>
        protected abstract bool SuppressHighlighting(IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult);

        protected readonly IPrefabFactory mPrefabFactory;
        protected readonly IActiveEntity mActiveEntity;

        protected GameObject mVisualizationObject;
        protected ISelection mSelection;
    }
}
