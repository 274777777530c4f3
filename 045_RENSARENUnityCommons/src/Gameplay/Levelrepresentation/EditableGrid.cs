/*
 * Wraps a generic grid of editable cells and adds what a level editor needs on top of it. Size,
 * lookup, enumeration and 2D coordinate mapping are passed straight to the inner grid. 3D mapping
 * adds each cell's height as the vertical axis. Reachability between two adjacent cells can be
 * switched by hand, or worked out for the whole grid by the injected calculator. The grid also
 * carries the level's tile effects and agent and core spawn points as plain lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RENSAREN.Core.Compability.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Wrapper;
using RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public class EditableGrid : IEditableGrid
    {
        private readonly GenericGrid<IEditableGridCell> mGrid;
        private readonly IReachabilityCalculator mReachabilityCalculator;

        public EditableGrid(IntVector2D dimension, float cellLength, IGameObjectWrapper source, IReachabilityCalculator reachabilityCalculator)
        {
            // Each cell is made by the factory from the two values the inner grid supplies, and
            // the wrapper source is set on that grid right after it is built.
            mGrid =
                new GenericGrid<IEditableGridCell>(
                    dimension,
                    cellLength,
                    (p, k) =>
                        new Cell.EditableGridCell(p, k))
                    {
                        Source = source
                    };
            mReachabilityCalculator = reachabilityCalculator;
            // All three lists start empty rather than null, but their public setters can replace
            // them with anything, null included.
            TileEffects = new List<TileEffectDefinition>();
            AgentSpawnPoints = new List<SpawnPointDefinition>();
            CoreSpawnPoints = new List<SpawnPointDefinition>();
        }

        public int Width
        {
            get
            {
                return mGrid.Width;
            }
        }

        public int Height
        {
            get
            {
                return mGrid.Height;
            }
        }

        public IntVector2D Dimension
        {
            get
            {
                return mGrid.Dimension;
            }
        }

        public float CellLength
        {
            get
            {
                return mGrid.CellLength;
            }
        }

        public float CellDiameter
        {
            get
            {
                return mGrid.CellDiameter;
            }
        }

        public IEditableGridCell this[int x, int y]
        {
            get
            {
                return mGrid[x, y];
            }
        }

        public IEditableGridCell GetCell(IntVector2D position)
        {
            return mGrid.GetCell(position);
        }

        public IEditableGridCell GetCell(int x, int y)
        {
            return mGrid.GetCell(x, y);
        }

        public IEditableGridCell GetCell(int key)
        {
            return mGrid.GetCell(key);
        }

        public void SetCellsNotReachable(IEditableGridCell cell, EditableCellNeighbor cellNeighbor)
        {
            // Only cells at distance exactly 1 count as neighbours. Any other pair throws before
            // anything changes, so a failed call leaves both the neighbour entry and the cell
            // untouched.
            if (this.DistanceBetween(cell.Position, cellNeighbor.Cell.Position) != 1)
                throw new ArgumentException("Cells are not neighbours");
            // The flag goes on the neighbour entry first and then the cell is told about it, so
            // both sides agree when the cell handles the change.
            cellNeighbor.NotReachable = true;
            cell.SetNeighborNotReachable(cellNeighbor);
        }

        public void SetCellsReachable(IEditableGridCell cell, EditableCellNeighbor cellNeighbor)
        {
            // This uses the same distance-1 check as the call that blocks reachability, so it
            // fails the same way for cells that are not neighbours.
            if (this.DistanceBetween(cell.Position, cellNeighbor.Cell.Position) != 1)
                throw new ArgumentException("Cells are not neighbours");
            cellNeighbor.NotReachable = false;
            cell.SetNeighborReachable(cellNeighbor);
        }

        public Vector2D Size
        {
            get
            {
                return mGrid.Size;
            }
        }

        public List<TileEffectDefinition> TileEffects { get; set; }

        public List<SpawnPointDefinition> AgentSpawnPoints { get; set; }

        public List<SpawnPointDefinition> CoreSpawnPoints { get; set; }

        /// <summary>
        /// The world's x and z become the grid's 2D axes and the vertical y is dropped. For
        /// example, world (3, 7, 5) is looked up as (3, 5).
        /// </summary>
        public IntVector2D MapWorldToCellCoordinates(UnityEngine.Vector3 worldPosition)
        {
            return MapToCellCoordinates(new Vector2D(worldPosition.x, worldPosition.z));
        }

        public UnityEngine.Vector3 MapCellToWorldCoordinates3D(int x, int y)
        {
            Vector2D worldPos = MapCellToWorldCoordinates(x, y);
            // The height comes from the cell itself, so the returned y follows the cell's Height
            // rather than a fixed plane.
            return new UnityEngine.Vector3(worldPos.X, GetCell(x, y).Height, worldPos.Y);
        }

        public UnityEngine.Vector3 MapCellToObjectCoordinates3D(int x, int y)
        {
            // This matches the world version, except that the planar position comes from the inner
            // grid's object-space mapping.
            Vector2D worldPos = mGrid.MapCellToObjectCoordinates(x, y);
            return new UnityEngine.Vector3(worldPos.X, GetCell(x, y).Height, worldPos.Y);
        }

        public Vector2D MapCellToWorldCoordinates(int x, int y)
        {
            return mGrid.MapCellToWorldCoordinates(x, y);
        }

        public IntVector2D MapToCellCoordinates(Vector2D coordinates)
        {
            return mGrid.MapToCellCoordinates(coordinates);
        }

        public bool IsPositionOnGrid(int x, int y)
        {
            return mGrid.IsPositionOnGrid(x, y);
        }

        public void CalculateReachability(float heightThreshold)
        {
            // The whole grid is passed in so the calculator can read and change every cell. The
            // threshold is forwarded unchanged.
            mReachabilityCalculator.CalculateReachability(this, heightThreshold);
        }

        public IEnumerator<IEditableGridCell> GetEnumerator()
        {
            return mGrid.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
