/*
 * Fills EditableGrid cells from scene geometry by casting one ray straight down from above each
 * cell. Every cell is first reset to Open cover, Open walkable and height 0. Hits on the two grid
 * layers then set the cell's height and type, or collect tile effects and spawn points at the
 * cell's position. The collected lists replace the grid's own lists at the end, and SampleGrid
 * runs this single pass.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Export;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Cell;
using RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation;
using UnityEngine;
using SpawnPointDefinition = RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation.SpawnPointDefinition;
using TileEffectDefinition = RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation.TileEffectDefinition;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public class GridSampling
    {
        private readonly EditableGrid mGrid;

        public GridSampling(EditableGrid grid)
        {
            mGrid = grid;
        }

        public void SampleGrid(float samplingDistance)
        {
            SampleFirstRun(samplingDistance);
        }

        private void SampleFirstRun(float samplingDistance)
        {
            var tileEffectData = new List<TileEffectDefinition>();
            var agentSpawnPointData = new List<SpawnPointDefinition>();
            var coreSpawnPointData = new List<SpawnPointDefinition>();

            foreach (IEditableGridCell gridCell in mGrid)
            {
                // The reset means a cell that no ray hits ends up open at height 0, whatever it
                // held before.
                gridCell.SetCellType(CellCoverType.Open, CellWalkableType.Open);
                gridCell.Height = 0.0f;
                IntVector2D pos = gridCell.Position;
                // The ray starts samplingDistance above the cell's world position and is exactly
                // that long. With 1000 and a cell at y = 0 it covers y = 1000 down to 0, so
                // geometry below the cell is not sampled.
                Vector3 world = mGrid.MapCellToWorldCoordinates3D(pos.X, pos.Y) + new Vector3(0.0f, samplingDistance, 0.0f);
                // This mask selects the only layers the ray may hit; geometry on other layers is
                // never sampled.
                int sampledLayers = (1 << LayerMask.NameToLayer("Grid Collider")) | (1 << LayerMask.NameToLayer("Grid Plane"));
                RaycastHit[] hits = Physics.RaycastAll(world, Vector3.down, samplingDistance, sampledLayers);
                Debug.DrawRay(world, Vector3.down * samplingDistance);
                // RaycastAll returns hits in no guaranteed order, so marker hits are moved to the end
                // and evaluated last; among other height-setting hits the last one evaluated wins.
                System.Array.Sort(hits, (a, b) => IsMarker(a).CompareTo(IsMarker(b)));
                foreach (RaycastHit hit in hits)
                {
                    EvaluateHit(hit, gridCell, tileEffectData, agentSpawnPointData, coreSpawnPointData);
                }
            }

            // New lists replace the old ones, so effects and spawn points from an earlier sampling
            // are discarded rather than merged.
            mGrid.TileEffects = tileEffectData;
            mGrid.AgentSpawnPoints = agentSpawnPointData;
            mGrid.CoreSpawnPoints = coreSpawnPointData;
        }

        /// <summary>
        /// false sorts before true in the comparison above, so cell-representation hits end up
        /// last.
        /// </summary>
        private static bool IsMarker(RaycastHit hit)
        {
            return hit.collider != null && hit.collider.GetComponent<ACellRepresentation>();
        }

        private static void EvaluateHit(RaycastHit hit, IEditableGridCell gridCell, ICollection<TileEffectDefinition> tileEffectData, ICollection<SpawnPointDefinition> agentSpawnPointData, ICollection<SpawnPointDefinition> coreSpawnPointData)
        {
            if (hit.collider == null)
            {
                return;
            }

            if (hit.collider.GetComponent<ACellRepresentation>())
            {
                // The height comes from the marker's parent transform (the GridCellComponent when
                // SetCellRepresentation parented it), not from the hit point. The types come from
                // that component through Source.
                gridCell.Height = hit.collider.transform.parent.position.y;
                IGridCellComponent gridCellComponent = hit.collider.GetComponent<ACellRepresentation>().Source;
                gridCell.SetCellType(gridCellComponent.CoverType, gridCellComponent.WalkableType);
            }
            else if (hit.collider.GetComponent<ExportableTileEffect>())
            {
                // Exporters do not change height or type, and a cell collects one entry per
                // exportable hit, so several can share a position.
                tileEffectData.Add(hit.collider.GetComponent<ExportableTileEffect>().Export(gridCell.Position));
            }
            else if (hit.collider.GetComponent<ExportableAgentSpawnPoint>())
            {
                agentSpawnPointData.Add(hit.collider.GetComponent<ExportableAgentSpawnPoint>().Export(gridCell.Position));
            }
            else if (hit.collider.GetComponent<ExportableCoreSpawnPoint>())
            {
                coreSpawnPointData.Add(hit.collider.GetComponent<ExportableCoreSpawnPoint>().Export(gridCell.Position));
            }
            else
            {
                // Plain geometry sets the height to the hit point. Because markers are evaluated
                // last, a marker's height overrides it.
                gridCell.Height = hit.point.y;
            }
        }
    }
}
