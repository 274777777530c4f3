/*
 * Paints outline segments by cloning named children of a container loaded through the resource
 * loader, one clone per painted contouring cell, and destroys every clone it made on Clear. A
 * static table maps each marching-squares index to the name of the child to clone.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.ResourceLoading;
using RENSAREN.Client.Interfaces.Visualization.Picker.MarchingSquares;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker.MarchingSquares
{
    public class OutlineContourPainter : Interfaces.Visualization.Picker.MarchingSquares.IContourPainter
    {
        /// <summary>
        /// Added to every placed segment; it moves the segment by half a unit in X and Z and leaves
        /// Y unchanged.
        /// </summary>
        private static readonly Vector3 sOffset = new Vector3(0.5f, 0.0f, 0.5f);

        /// <summary>
        /// Holds keys 1 to 14 only; looking up 0, 15 or any other index throws
        /// KeyNotFoundException.
        /// </summary>
        private static readonly IDictionary<int, string> sSegmentPrefabNames = new Dictionary<int, string>(new AotCompatibleComparer<int>());

        static OutlineContourPainter()
        {
            sSegmentPrefabNames.Add(1, "Case1");
            sSegmentPrefabNames.Add(2, "Case8");
            sSegmentPrefabNames.Add(3, "Case11");
            sSegmentPrefabNames.Add(4, "Case6");
            sSegmentPrefabNames.Add(5, "Case13");
            sSegmentPrefabNames.Add(6, "Case12");
            sSegmentPrefabNames.Add(7, "Case7");
            sSegmentPrefabNames.Add(8, "Case5");
            sSegmentPrefabNames.Add(9, "Case10");
            sSegmentPrefabNames.Add(10, "Case15");
            sSegmentPrefabNames.Add(11, "Case2");
            sSegmentPrefabNames.Add(12, "Case9");
            sSegmentPrefabNames.Add(13, "Case3");
            sSegmentPrefabNames.Add(14, "Case4");
        }

        private readonly GameObject mOutlineMarkerContainer;
        /// <summary>
        /// Tracks every clone made by Paint so Clear can destroy them; the container's own children
        /// are never added.
        /// </summary>
        private readonly IList<GameObject> mOutlineSegments = new List<GameObject>();

        public OutlineContourPainter(string outlineMarkerContainerId, IResourceLoader resourceLoader)
        {
            mOutlineMarkerContainer = resourceLoader.Load<GameObject>(outlineMarkerContainerId);
        }

        public void Paint(Vector2D gridPosition, int shapeIndex)
        {
            var outlineMarker = Object.Instantiate(GetSegmentPrefab(shapeIndex));
            mOutlineSegments.Add(outlineMarker);
            outlineMarker.transform.position = gridPosition.ToVector3(1.0f, 0.1f) + sOffset;
        }

        public void Clear()
        {
            foreach (GameObject outline in mOutlineSegments)
            {
                // DestroyImmediate removes each clone at once rather than at the end of the frame.
                Object.DestroyImmediate(outline);
            }
            mOutlineSegments.Clear();
        }

        private GameObject GetSegmentPrefab(int shapeIndex)
        {
            string name = sSegmentPrefabNames[shapeIndex];
            return mOutlineMarkerContainer.transform.FindChild(name).gameObject;
        }
    }
}
