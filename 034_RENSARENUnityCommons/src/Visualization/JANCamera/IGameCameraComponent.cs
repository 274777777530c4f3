/*
 * Maps between screen and world positions for the game camera and tests whether world points are
 * visible inside screen margins. It also measures how near a screen point is to the window border
 * for edge scrolling.
 */
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    public interface IGameCameraComponent
    {
        float MouseDragSpeed { get; }

        Vector3 FocusPosition { get; }

        /// <summary>
        /// Both screen-to-world conversions return a nullable Vector3, so callers must handle the
        /// case where no position is found.
        /// </summary>
        Vector3? GetWorldPositionFromScreenPosition(Vector2D newPosition);

        Vector3? GetWorldPositionFromScreenPositionOnDragPlane(Vector2D newPosition, float height);

        bool IsWorldPositionVisible(UnityEngine.Vector3 position, float ignoredScreenBorder);

        /// <summary>
        /// This overload takes a separate margin for each screen side instead of one shared border.
        /// </summary>
        bool IsWorldPositionVisible(Vector3 position, float left, float right, float top, float bottom);

        /// <summary>
        /// All three border methods default borderWidth to 15.
        /// </summary>
        bool IsScreenPositionAtWindowBorder(Vector2 position, float borderWidth = 15f);

        Vector2 GetBorderScrollingDirection(Vector2 position, float borderWidth = 15f);

        Vector3[] ProjectToPosition(Vector3 newCamPosition);

        bool IsProjectedWorldPositionVisible(Vector3 position, float left, float right, float top, float bottom, Vector2 projectedCamPosition);

        float GetBorderSpeedPercentage(Vector2 position, float borderWidth = 15f);
    }
}
