/*
 * Answers camera visibility questions for a single IUnityCameraController. Entity and 2D overloads
 * first turn their input into a 3D world position, and every check then goes to the camera
 * component with the four edges of an IScreenBorder. CalcDesiredPosition uses these checks to pull
 * a visible target position towards complementary positions that are still off screen.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class CameraTargetPositionVerifyer
    {
        private readonly IUnityCameraController mUnityCameraController;

        public CameraTargetPositionVerifyer(IUnityCameraController cameraController)
        {
            mUnityCameraController = cameraController;
        }

        public bool IsEntityVisible(IVisualEntity visualEntity, IScreenBorder border)
        {
            // The entity's world position is read through the static
            // AUnityCameraController.GetEntityPosition helper and not through the stored
            // controller, so both IsEntityVisible overloads share one lookup.
            var position = AUnityCameraController.GetEntityPosition(visualEntity.CharacterController);
            return IsWorldPositionVisible(position, border);
        }
        public bool IsEntityVisible(IUnityEntityController entity, IScreenBorder border)
        {
            var position = AUnityCameraController.GetEntityPosition(entity);
            return IsWorldPositionVisible(position, border);
        }
        public bool IsWorldPositionVisible(Vector3 position, IScreenBorder border)
        {
            return mUnityCameraController.CameraComponent.IsWorldPositionVisible(position,border.Left,border.Right,border.Top,border.Bottom);
        }
        public bool IsProjectedWorldPositionVisible(Vector3 position,Vector2 projectedCamPosition, IScreenBorder border)
        {
            return mUnityCameraController.CameraComponent.IsProjectedWorldPositionVisible(position, border.Left, border.Right, border.Top, border.Bottom,projectedCamPosition);
        }
        public bool IsProjectedWorldPositionVisible(Vector2D position, Vector2 projectedCamPosition, IScreenBorder border)
        {
            // 2D positions live on the ground plane: X maps to world x, Y maps to world z, and
            // height is fixed at 0.
            var entityPosition = new Vector3(position.X, 0, position.Y);
            return IsProjectedWorldPositionVisible(entityPosition, projectedCamPosition, border);
        }
        public bool IsWorldPositionVisible(Vector2D position, IScreenBorder border)
        {
            var entityPosition = new Vector3(position.X, 0, position.Y);
            return IsWorldPositionVisible(entityPosition, border);
        }

        /// <summary>
        /// calculates the desired camera target position by weighting the average of the visible positions against the average of the invisible complementary positions
        /// </summary>
        public Vector2D CalcDesiredPosition(CameraTargetPosition targetPosition, IScreenBorder border)
        {
            // If the desired position itself is not visible, it is returned unchanged and the
            // complementary positions are never read.
            Vector2D desiredPosition = targetPosition.DesiredPosition;
            //correct desiredPosition by using complementary positions
            if (IsWorldPositionVisible(desiredPosition, border))
            {
                int numberNewInvisiblePositions = 0;
                Vector2D newInvisibleWorldPositions = new Vector2D(0, 0);
                // The count starts at 1 and the sum starts at DesiredPosition, so the desired
                // position always counts among the visible positions.
                int numberNewVisiblePositions = 1;
                Vector2D newVisibleWorldPositions = targetPosition.DesiredPosition;
                foreach (Vector2D otherWorldPosition in targetPosition.ComplimentaryPositions)
                {
                    if (IsWorldPositionVisible(otherWorldPosition, border))
                    {
                        ++numberNewVisiblePositions;
                        newVisibleWorldPositions = newVisibleWorldPositions + otherWorldPosition;
                    }
                    else
                    {
                        ++numberNewInvisiblePositions;
                        newInvisibleWorldPositions = newInvisibleWorldPositions + otherWorldPosition;
                    }
                }
                // When every complementary position is visible, or there are none, no correction
                // is needed and the original position is kept.
                if (numberNewInvisiblePositions == 0)
                {
                    return desiredPosition;
                }
                // Weighted 2:1 towards the off-screen average. Example: desired (0,0) plus visible
                // (4,0) averages to (2,0); invisible (10,0) and (20,0) average to (15,0); the
                // result is (15*2 + 2)/3, about (10.67,0).
                desiredPosition = ((newInvisibleWorldPositions / numberNewInvisiblePositions) * 2 + (newVisibleWorldPositions / numberNewVisiblePositions) * 1) / 3;
            }
            return desiredPosition;
        }
    }
}
