using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    /// <summary>
    /// Helper helps to detect whether the screen point is close to the screen boundaries
    /// </summary>
    public class CameraBorderHelper
    {
        /// <summary>
        /// Detects if a point is near screen boundaries
        /// </summary>
        /// <param name="position">The position to check</param>
        /// <param name="screenWidth">The screen width of the edges area</param>
        /// <param name="screenHeight">The screen height of the edges area</param>
        /// <param name="borderWidth"></param>
        /// <returns></returns>
        public static bool IsScreenPositionAtWindowBorder(Vector2 position, int screenWidth, int screenHeight, float borderWidth = 20)
        {
            // The first test, |x| <= borderWidth, holds for x from 0 to borderWidth, so the
            // left band matches the right band.
            if (Math.Abs(position.x) <= borderWidth || Math.Abs(screenWidth - position.x) <= borderWidth)
            {
                return true;
            }
            // Same band width applies at the bottom edge.
            if (Math.Abs(position.y) <= borderWidth || Math.Abs(screenHeight - position.y) <= borderWidth)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the exact scrolling direction based on the viewport position of the camera
        /// </summary>
        /// <param name="viewPointPosition">The viewport position of the camera</param>
        /// <returns>the normalised scrolling vector</returns>
        public static Vector2 GetExactScrollingDirection(Vector2 viewPointPosition)
        {
            var screenCenterX = 0.5f;
            var screenCenterY = 0.5f;
            var x = viewPointPosition.x - screenCenterX;
            var y = viewPointPosition.y - screenCenterY;
            // Direction from viewport centre (0.5, 0.5); a point exactly at the centre gives a
            // zero vector.
            return new Vector2(x, y).normalized;
        }

        /// <summary>
        /// Gets the multiplicator for scrolling velocity based on the position of the cursor.
        /// Players could use this multiplicator to changes scrolling velocity
        /// </summary>
        /// <param name="position">The cursor position</param>
        /// <param name="screenWidth">The screen with of the edges area</param>
        /// <param name="screenHeight">The screen height of the edges area</param>
        /// <param name="borderWidth">the values detects how close should be the position to the screen boundaries</param>
        /// <returns>The multiplicator for the scrolling velocity</returns>
        public static float GetBorderSpeedPercentage(Vector2 position, int screenWidth, int screenHeight, float borderWidth)
        {
            // Outside the screen counts as no scrolling, so a cursor leaving the window stops the
            // camera.
            if (position.x < 0 || position.x > screenWidth || position.y < 0 || position.y > screenHeight)
            {
                //Not flagged as at border when cursor is outside of the viewport
                return 0;
            }
            // Check the left edge
            if (position.x - borderWidth < 0f)
            {
                // Rises linearly to 1 at the edge, e.g. with border 20, x = 5 gives 0.75.
                return Math.Abs(1f - (position.x / borderWidth));
            }
            // Check the right edge
            if (Math.Abs(screenWidth-position.x) <= borderWidth)
            {
                // E.g. width 800, border 20, x = 790 gives 0.5.
                return Math.Abs((position.x - (screenWidth - borderWidth)) / borderWidth);
            }
            // Check the bottom edge
            if (position.y - borderWidth < 0f)
            {
                return Math.Abs(1f - (position.y / borderWidth));
            }
            // Check the top edge
            if (Math.Abs(screenHeight-position.y) <= borderWidth)
            {
                return Math.Abs((position.y - (screenHeight - borderWidth)) / borderWidth);
            }
            // Left and right are checked before top and bottom, so in a corner the horizontal
            // value wins.
            return 0;
        }
    }
}
