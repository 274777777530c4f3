using RENSAREN.Client.UserInterface;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Camera;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace RENSAREN.Client.Visualization.Picker
{
    public class MousePositionConverter : AMousePositionConverter
    {
        public MousePositionConverter(IPhysics physics, IOverGuiCheck overGuiCheck, ICameraWrapper camera, IRuntimeGrid grid)
            : base(physics, overGuiCheck, camera, grid)
        {
        }

        /// <summary>
        /// Coordinates outside the grid are reported as off-grid and not over the GUI, and any hit
        /// entity is dropped.
        /// </summary>
        protected override PointerPosition ProcessResult(Vector2D screenPosition, Vector3 worldClickPosition, Result result, IRuntimeGridCell cell, IntVector2D cellCoordinates)
        {
            var visualEntity = result.VisualEntity;
            if (!Grid.IsPositionOnGrid(cellCoordinates))
            {
                return PointerPosition.IsNotOnGrid(screenPosition, OverGuiCheckResult.NotOverGui);
            }
            
            // The fourth argument is filled with the cell only when an entity was hit.
            return PointerPosition.Create(screenPosition, cell, visualEntity, visualEntity != null ? cell : null);
        }

        protected override Result GetResultFromRaycast(IRaycastResult raycastResult)
        {
            var entity = ResolveVisualEntity(raycastResult);

            /*It is important to set the screen position*/
            Vector3 finalPosition;
            /*If the visual entity is null, it means we hovered over a place that is on the grid, but without any subobjects.
             * The raycast position is therefore exactly where we want to be.*/
            if (entity == null)
            {
                finalPosition = raycastResult.Position;
            }
            /*If however, we hovered over a subobject of the grid, we may have used a bounding box that is closely fitting to the mesh.
             * To count for small heigt discrepancies, we decided to use the actual position of the model if it isn't a multi tile and the exact click position if it is.*/
            else
            {
                // The model position of a single-tile entity maps the click to the entity's own
                // cell; multi-tile entities keep the hit point to tell their tiles apart.
                finalPosition = entity.Entity.IsMultiTile() ? raycastResult.Position : entity.WorldPosition;
            }
            return new Result(finalPosition, entity);
        }

        private static IVisualEntity ResolveVisualEntity(IRaycastResult raycastResult)
        {
            var entityController = raycastResult.GetComponent<AnUnityEntityController>();
            // A hit without an entity controller counts as plain grid.
            if (entityController.IsNull())
            {
                return null;
            }
            return (IVisualEntity)entityController.Component.CharacterView;
        }
    }
}
