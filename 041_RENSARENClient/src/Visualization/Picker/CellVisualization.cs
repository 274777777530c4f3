/*
 * Keeps the marker objects shown on grid cells, at most one per cell and group name, in a
 * two-level dictionary keyed first by cell and then by group. ShowPrefab destroys any object
 * already in that slot, creates a new one from the prefab factory and places it at the cell's
 * world position using the prefab's offset. ClearAll destroys every stored object and empties both
 * levels. The hover variant also broadcasts RegisterForHover to the new object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker
{

    public class CellVisualization : ICellVisualization
    {
        private readonly IMapRepresentation mMapRepresentation;
        private readonly Interfaces.Visualization.Picker.IPrefabFactory mPrefabFactory;
        /// <summary>
        /// Maps cell to group name to object; the group slot decides which earlier marker a new one
        /// replaces.
        /// </summary>
        private readonly IDictionary<IntVector2D, IDictionary<string, GameObject>> mVisualizationObjects;

        public CellVisualization(IMapRepresentation mapRepresentation, Interfaces.Visualization.Picker.IPrefabFactory prefabFactory)
        {
            mMapRepresentation = mapRepresentation;
            mPrefabFactory = prefabFactory;
            mVisualizationObjects = new Dictionary<IntVector2D, IDictionary<string, GameObject>>(new AotCompatibleComparer<IntVector2D>());
        }

        public void ShowPrefab(IntVector2D cellPosition, VisualizationPrefab prefab)
        {
            // Clearing the slot first keeps the inner Add below from throwing on a duplicate group
            // key.
            ClearObject(cellPosition, prefab.VisualizationObjectGroup);

            var gameObject = mPrefabFactory.CreateGameObjectFromPrefab(prefab.PrefabPath);
            gameObject.transform.position = mMapRepresentation.GetWorldPosition(cellPosition).ToVector3(1.0f, prefab.YOffset);
            // The inner dictionary for a cell is created the first time that cell gets a marker.
            if (!mVisualizationObjects.ContainsKey(cellPosition))
                mVisualizationObjects.Add(cellPosition, new Dictionary<string, GameObject>());
            mVisualizationObjects[cellPosition].Add(prefab.VisualizationObjectGroup, gameObject);
        }

        public void ClearAll()
        {
            foreach (var objectList in mVisualizationObjects.Values)
            {
                // Null entries are skipped. This includes objects destroyed elsewhere, since a
                // destroyed UnityEngine.Object compares equal to null.
                foreach (var gameObject in objectList.Values.Where(o => o != null))
                {
                    gameObject.SetActive(false);
                    UnityEngine.Object.DestroyImmediate(gameObject);
                }
                // Inner dictionaries are emptied before the outer one is cleared.
                objectList.Clear();
            }
            mVisualizationObjects.Clear();
        }

        public void ShowPrefab(IntVector2D cellPosition, VisualizationPrefab prefab, IHoverableEntity entity)
        {
            ShowPrefab(cellPosition, prefab);
            // The lookup relies on ShowPrefab having just stored the object in this slot.
            // DontRequireReceiver means objects without a RegisterForHover handler raise no error.
            mVisualizationObjects[cellPosition][prefab.VisualizationObjectGroup].BroadcastMessage("RegisterForHover", entity, SendMessageOptions.DontRequireReceiver);
        }

        private void ClearObject(IntVector2D cellPosition, string visualizationObjectGroup)
        {
            if (!mVisualizationObjects.ContainsKey(cellPosition)) return;
            var objectGroup = mVisualizationObjects[cellPosition];
            if (!objectGroup.ContainsKey(visualizationObjectGroup)) return;
            var gameObject = objectGroup[visualizationObjectGroup];
            // The object leaves its group before it is destroyed; the cell's inner dictionary is
            // kept even when it becomes empty.
            objectGroup.Remove(visualizationObjectGroup);
            UnityEngine.Object.DestroyImmediate(gameObject);
        }
    }
}
