/*
 * Places colored debug markers on grid cells as children of this Unity object. PlacePrefab picks a
 * prefab by marker type, tints its mesh material and moves it to the cell's world position.
 * GetWorldCoordinates converts the grid position to world space and replaces the height with the
 * cell height plus a type-specific offset.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Utilities;
using Dalvevio.Unity.Implementations.Debugging;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Debugging
{
    [IgnoreForCoverage]
    public class BulletDistributionDebugComponent : MonoBehaviour
    {
        public void PlacePrefab(IGameworldInstance gameworldInstance, IntVector2D position, Color color, MarkerType markerType)
        {
            // Marker types other than Round and Field leave this null, so nothing is placed for
            // them.
            var gameobject = default(GameObject);
            var offset = 0f;
            switch (markerType)
            {
                case MarkerType.Round:
                    gameobject = BulletDistributionDebugVisualization.InstantiateRoundMarkerPrefab();
                    // Round markers sit 0.4 above the cell height and field markers 0.3, so on a
                    // cell of height 2 a round marker lands at y 2.4.
                    offset = 0.4f;
                    break;

                case MarkerType.Field:
                    gameobject = BulletDistributionDebugVisualization.InstantiateFieldPrefab();
                    offset = 0.3f;
                    break;
            }

            if (gameobject != null)
            {
                var markerPosition = GetWorldCoordinates(gameworldInstance.RuntimeGrid, position, offset);
                // Reading .material gives this renderer its own material instance in Unity, so
                // tinting one marker does not recolor other markers.
                gameobject.GetComponent<MeshRenderer>().material.color = color;
                // The world position is assigned right after parenting, so the marker ends up at
                // markerPosition whatever this object's transform is.
                gameobject.transform.SetParent(transform, true);
                gameobject.transform.position = markerPosition;
            }
        }

        /// <summary>
        /// The grid mapping supplies x and z, while y comes from the cell's Height plus
        /// heightOffset. A null grid yields the world origin.
        /// </summary>
        private static Vector3 GetWorldCoordinates( IRuntimeGrid runtimeGrid, IntVector2D targetPosition, float heightOffset)
        {
            if (runtimeGrid == null)
            {
                return Vector3.zero;
            }

            // map to world coordinates
            var wsPosition = runtimeGrid.MapToWorldCoordinates( targetPosition ).ToVector3();

            // get height from grid cell
            wsPosition = new Vector3(wsPosition.x, runtimeGrid[targetPosition].Height + heightOffset, wsPosition.z);
            
            return wsPosition;
        }
    }
}
