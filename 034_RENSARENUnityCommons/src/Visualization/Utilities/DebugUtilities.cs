/*
 * Debug line-drawing helpers that show positions and directions in the world through
 * Debug.DrawLine.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.Utilities
{
    public static class DebugUtilities
    {
        /// <summary>
        /// Draws a square in the XZ plane, centred on position, with corners at plus or minus
        /// scale, so scale 0.5 gives a side of 1.
        /// </summary>
        public static void DrawSquare(Vector3 position, float scale, Color color)
        {
            Debug.DrawLine(position + new Vector3(-1, 0, 1) * scale, position + new Vector3(1, 0, 1) * scale, color);
            Debug.DrawLine(position + new Vector3(1, 0, 1) * scale, position + new Vector3(1, 0, -1) * scale, color);
            Debug.DrawLine(position + new Vector3(1, 0, -1)*scale, position + new Vector3(-1, 0, -1) * scale, color);
            Debug.DrawLine(position + new Vector3(-1, 0, -1) * scale, position + new Vector3(-1, 0, 1) * scale, color);
        }

        /// <summary>
        /// Draws the line plus two barbs at the target. Each barb is the direction back to the
        /// source turned by plus or minus arrowAngle around the Y axis; the default angle is 22.5
        /// degrees.
        /// </summary>
        public static void DrawArrow(Vector3 sourcePosition, Vector3 targetPosition, Color color, float arrowAngle = 360f / 16f)
        {
            Vector3 direction = (sourcePosition - targetPosition).normalized;
            // Barbs are a quarter of the line length, capped at 1: a line of 2 gets 0.5 and a line
            // of 10 gets 1. Equal points give a zero direction and length, so the barbs collapse
            // onto the target.
            float arrowLength = Mathf.Min(1.0f, (sourcePosition - targetPosition).magnitude * (1.0f / 4.0f));
            // A w of 0 makes the matrix treat the vector as a direction.
            Vector3 right = (Matrix4x4.Rotate(Quaternion.AngleAxis(arrowAngle, Vector3.up)) * 
                new Vector4(direction.x, direction.y, direction.z, 0));
            var arrowPoint0 = (targetPosition + new Vector3(right.x, right.y, right.z) * arrowLength);
            right = (Matrix4x4.Rotate(Quaternion.AngleAxis(-arrowAngle, Vector3.up)) * 
                new Vector4(direction.x, direction.y, direction.z, 0));
            var arrowPoint1 = (targetPosition + new Vector3(right.x, right.y, right.z) * arrowLength);
            Debug.DrawLine(sourcePosition, targetPosition, color);
            Debug.DrawLine(targetPosition, arrowPoint0, color);
            Debug.DrawLine(targetPosition, arrowPoint1, color);
        }
    }
}
