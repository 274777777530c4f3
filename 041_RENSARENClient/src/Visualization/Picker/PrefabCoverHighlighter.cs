/*
 * Places marker prefabs at a grid cell to show the cover and concealment each neighbouring cover
 * offers a given entity. Highlight destroys the markers from the previous call, then asks each
 * neighbouring cover for highlight info through the cover and concealment systems. It turns that
 * info into a HighlightCase flag combination and looks up a prefab path list and a rotation for
 * the neighbour's side. Each path is instantiated through the prefab factory at the cell's world
 * position and height. Every created marker is tracked in mCreatedPrefabs so the next Highlight or
 * Clear can destroy it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker
{
    public class PrefabInfo
    {
        public Vector3 Rotation;
        /// <summary>
        /// The initializer list is replaced by the constructor argument. When built by
        /// SelectPrefab, Paths is the same list instance held in sPrefabMapping.
        /// </summary>
        public List<string> Paths = new List<string>();

        public PrefabInfo(Vector3 rotation, List<string> paths)
        {
            Rotation = rotation;
            Paths = paths;
        }
    }

    [IgnoreForCoverage]
    public class PrefabCoverHighlighter : ICoverHighlighter
    {
        private readonly IGridCoordinateMapper mCoordinateMapper;
        private readonly IPrefabFactory mPrefabFactory;
        private IConcealmentSystem mConcealmentSystem;
        private ICoverSystem mCoverSystem;
        private readonly List<GameObject> mCreatedPrefabs = new List<GameObject>();

        public PrefabCoverHighlighter(IPrefabFactory prefabFactory, IGridCoordinateMapper coordinateMapper, ICoverSystem coverSystem, IConcealmentSystem concealmentSystem)
        {
            mPrefabFactory = prefabFactory;
            mCoordinateMapper = coordinateMapper;
            mCoverSystem = coverSystem;
            mConcealmentSystem = concealmentSystem;
        }

        /// <summary>
        /// Euler angles in degrees about the vertical axis for each side. A relation missing from
        /// this table makes SelectPrefab throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<NeighbourCoverRelation, Vector3> sRotationMapping = new Dictionary<NeighbourCoverRelation, Vector3>
            {
                { NeighbouringCover.North,  new Vector3(0, 180, 0) },
                { NeighbouringCover.West,   new Vector3(0, -90, 0) },
                { NeighbouringCover.South,  new Vector3(0, 0  , 0) },
                { NeighbouringCover.East,   new Vector3(0, 90 , 0) },
            };

        /// <summary>
        /// HighlightCase.None has no entry, so neighbours with neither full cover nor concealment
        /// produce no marker. The combined case reuses the cover marker.
        /// </summary>
        private static readonly Dictionary<HighlightCase, List<string>> sPrefabMapping = new Dictionary<HighlightCase, List<string>>
            {
                // full cover
                { HighlightCase.Cover, new List<string>{"GUI/Missiongameplay/Marker_Cover"} },

                // concealment
                { HighlightCase.Concealment, new List<string>{ "GUI/Missiongameplay/Marker_Concealment"} },

                // full cover and concealment
                { HighlightCase.Cover | HighlightCase.Concealment, new List<string>{"GUI/Missiongameplay/Marker_Cover"} }
            };

        public void Highlight(IRuntimeGridCell cell, IEnumerable<NeighbouringCover> neighbors, Entity entity)
        {
            // The check runs before Clear, so the previous markers stay in place when it throws.
            if (entity == null)
                throw new ArgumentNullException("entity");

            Clear();

            // Select is lazy, so SelectPrefab runs while the loop enumerates, after Clear.
            var coverPrefabs = neighbors.Select(cover => SelectPrefab(cover, entity, mCoverSystem, mConcealmentSystem));
            foreach (PrefabInfo info in coverPrefabs)
            {
                if (info != null)
                {
                    AddPrefabs(cell.Position, cell.Height, info);
                }
            }
        }

        public void Clear()
        {
            foreach (GameObject go in mCreatedPrefabs)
            {
                go.SetActive(false);
                // Deactivating hides the marker at once, because Destroy only takes effect at the
                // end of the frame.
                UnityEngine.Object.Destroy(go);
            }
            mCreatedPrefabs.Clear();
        }

        private static PrefabInfo SelectPrefab(NeighbouringCover neighbouringCover, Entity entity, ICoverSystem coverSystem, IConcealmentSystem concealmentSystem)
        {
            // Calculate rotation for surrounding cover tiles
            Vector3 rotation = sRotationMapping[neighbouringCover.CoverRelation];

            // Select prefab based on highlight case
            ICellHighlightInfo highlightInfo = neighbouringCover.GetHighlightInfo(entity, coverSystem, concealmentSystem);
            // For example, cover that is not FullCover together with concealment other than None
            // gives None | Concealment, which is Concealment and selects the concealment marker.
            var highlightCase = (highlightInfo.Cover is FullCover ? HighlightCase.Cover : HighlightCase.None) | (highlightInfo.Concealment != CellConcealmentType.None ? HighlightCase.Concealment : HighlightCase.None);
            List<string> paths;
            if (sPrefabMapping.TryGetValue(highlightCase, out paths))
            {
                return new PrefabInfo(rotation, paths);
            }

            return null;
        }

        private void AddPrefabs(IntVector2D position, float height, PrefabInfo info)
        {
            if (info == null)
                return;

            // Create prefabs
            foreach (var path in info.Paths)
            {
                // Empty entries in a path list are skipped rather than passed to the factory.
                if (string.IsNullOrEmpty(path))
                    continue;

                var highlightPrefab = mPrefabFactory.CreateGameObjectFromPrefab(path);
                // Grid X and Y map to world X and Z, and the cell height becomes world Y.
                var worldpos = mCoordinateMapper.MapToWorldCoordinates(position);
                highlightPrefab.transform.position = new Vector3(worldpos.X, height, worldpos.Y);
                highlightPrefab.transform.rotation = Quaternion.Euler(info.Rotation);

                mCreatedPrefabs.Add(highlightPrefab);
            }
        }
    }
}
