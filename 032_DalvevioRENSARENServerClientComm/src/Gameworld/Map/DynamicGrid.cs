/*
 * Keeps a per-cell runtime view of a static game grid and records which entities occupy or
 * interact with each cell. The constructor fills every cell up front, and the indexer creates one
 * on demand if a slot is empty. Spawn, component-removal and state-change events all go through
 * Update, which removes the entity from every cell and then applies its tile occupations and
 * interactions again at its current grid position. Breadth-first search over reachability links
 * finds the nearest free cell, using the shared mOpenList and mCloseList, so only one such search
 * can run at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class DynamicGrid : IRuntimeGrid,
        IEventListener<ComponentRemovedEvent>,
        IEventListener<EntitySpawnedEvent>,
        IEventListener<StateChangeEvent>
    {
        /// <summary>
        /// Indexed [x, y] and sized to the game grid's Dimension, so valid positions run from 0 to
        /// Dimension minus one on each axis.
        /// </summary>
        private readonly IRuntimeGridCell[,] mCells;
        private readonly IGameGrid mGameGrid;
        private readonly AreaReachabilityCalculationStrategy mAreaReachabilityCalculationStrategy = new AreaReachabilityCalculationStrategy();

        /// <summary>
        /// Positions already tested by the current free-position search. Links to these positions
        /// are not queued again.
        /// </summary>
        private readonly List<IntVector2D> mCloseList = new List<IntVector2D>();
        /// <summary>
        /// Breadth-first frontier for the free-position searches. It is cleared at the start of
        /// each search, so it holds no state between calls.
        /// </summary>
        private readonly Queue<IntVector2D> mOpenList = new Queue<IntVector2D>();

        public DynamicGrid(IGameGrid gameGrid)
        {
            mGameGrid = gameGrid;
            ObstacleThresholds = gameGrid.ObstacleThresholds;
            mCells = new IRuntimeGridCell[gameGrid.Dimension.X, gameGrid.Dimension.Y];
            InitializeRuntimeGrid();
        }

        public bool IsPositionOnGrid(IntVector2D position)
        {
            return mGameGrid.IsPositionOnGrid(position);
        }

        public Vector2D MapToWorldCoordinates(IntVector2D position)
        {
            return mGameGrid.MapCellToWorldCoordinates(position);
        }

        public IntVector2D MapToCellCoordinates(Vector2D coordinates)
        {
            return mGameGrid.MapToCellCoordinates(coordinates);
        }

        public IGameObstacleThresholds ObstacleThresholds { get; }

        public IRuntimeGridCell this[IntVector2D position]
        {
            get
            {
                // Negative or too-large coordinates make the array access throw, and that case
                // returns null instead of a cell.
                try
                {
                    var cell = mCells[position.X, position.Y];

                    // This is a fallback for an empty slot. The new cell is stored, so later reads
                    // return the same object.
                    if (cell == null)
                    {
                        cell = new RuntimeGridCell(mGameGrid[position], this);
                        mCells[position.X, position.Y] = cell;
                    }

                    return cell;
                }
                catch (IndexOutOfRangeException)
                {
                    // out of grid
                    return null;
                }
            }
        }

        public float CellLength => mGameGrid.CellLength;

        /// <summary>
        /// Clearing first removes the entity from its old cells before any new ones are written, so
        /// a move leaves no stale entries. A despawned agent is only removed and never applied
        /// again.
        /// </summary>
        public void Update(Entity entity)
        {
            ClearCells(entity);
            if (entity.IsAgentDespawned())
            {
                return;
            }

            ApplyOccupations(entity);
            ApplyInteractions(entity);
        }

        public List<Entity> GetEntitiesFromPosition(IntVector2D position)
        {
            return this[position].Entities;
        }

        /// <summary>
        /// Searches outward from position in breadth-first order and returns the first cell that
        /// passes the test. With the flag set, a cell must hold no entities at all; otherwise it
        /// only needs to be unblocked. The start cell is tested first, so a free start is returned
        /// as is. The search throws InvalidOperationException if the queue empties or 200 cells
        /// have been dequeued.
        /// </summary>
        public IntVector2D GetClosestFreePosition(IntVector2D position, bool ignoreStaticEntitiesAndCellProperties, List<ILinkValidCondition> conditions)
        {
            mOpenList.Clear();
            mCloseList.Clear();

            var limiter = 200;

            mOpenList.Enqueue((position));
            while (mOpenList.Count > 0 && limiter > 0)
            {
                limiter--;

                var currentPosition = mOpenList.Dequeue();
                if (ignoreStaticEntitiesAndCellProperties)
                {
                    if (NoEntityOnPosition(currentPosition))
                    {
                        return currentPosition;
                    }
                }
                else
                {
                    if (IsPositionReachable(currentPosition))
                    {
                        return currentPosition;
                    }
                }

                mCloseList.Add(currentPosition);
                AddValidPositions(currentPosition);
            }
            throw new InvalidOperationException("No free position found");
        }
        
        /// <summary>
        /// Works the same as GetClosestFreePosition, except that in the unblocked mode the start
        /// position itself is never returned, even if it is free. This finds a different cell near
        /// the original one.
        /// </summary>
        public IntVector2D GetClosestFreePositionWithoutOriginal(IntVector2D position, bool ignoreStaticEntitiesAndCellProperties, List<ILinkValidCondition> conditions)
        {
            mOpenList.Clear();
            mCloseList.Clear();

            var limiter = 200;

            mOpenList.Enqueue((position));
            while (mOpenList.Count > 0 && limiter > 0)
            {
                limiter--;

                var currentPosition = mOpenList.Dequeue();
                if (ignoreStaticEntitiesAndCellProperties)
                {
                    if (NoEntityOnPosition(currentPosition))
                    {
                        return currentPosition;
                    }
                }
                else
                {
                    // The start position is rejected here, so the search moves on to its
                    // neighbours.
                    if (IsPositionReachable(currentPosition) && currentPosition != position)
                    {
                        return currentPosition;
                    }
                }

                mCloseList.Add(currentPosition);
                AddValidPositions(currentPosition);
            }
            throw new InvalidOperationException("No free position found");
        }

        public IntVector2D Dimensions => mGameGrid.Dimension;

        public void On(ComponentRemovedEvent eventData)
        {
            // If the entity no longer has a position component, the ApplyOccupations and
            // ApplyInteractions guards stop early, and Update only removes it from the grid.
            if (eventData.Component is IPositionComponent ||
                eventData.Component is TileOccupationComponent)
            {
                Update(eventData.Entity);
            }
        }

        public void On(EntitySpawnedEvent eventData)
        {
            var entity = eventData.Entity;

            // Entities without a position cannot be placed on a cell, so they are ignored.
            if (!entity.HasComponent<IPositionComponent>())
            {
                return;
            }

            Update(entity);
        }

        public void On(StateChangeEvent eventData)
        {
            // A change of interactive-object state can change which tiles the entity occupies or
            // interacts with, so it is placed again.
            if (eventData.Component is InteractiveObjectStateComponent)
            {
                Update(eventData.Entity);
            }
        }

        private void InitializeRuntimeGrid()
        {
            if (mGameGrid == null)
            {
                return;
            }

            for (var x = 0; x < mGameGrid.Dimension.X; x++)
            {
                for (var y = 0; y < mGameGrid.Dimension.Y; y++)
                {
                    var position = new IntVector2D(x, y);
                    mCells[x, y] = new RuntimeGridCell(mGameGrid[position], this);
                }
            }
        }

        /// <summary>
        /// Queues every cell that the reachability strategy links to from a start node at
        /// currentPosition, except cells that were already tested.
        /// </summary>
        private void AddValidPositions(IntVector2D currentPosition)
        {
            var links = mAreaReachabilityCalculationStrategy.GetLinksForNode(Node.CreateStartNode(this[currentPosition], 0f), this).Where(c => !mCloseList.Contains(c.Cell.Position));
            foreach (var link in links)
            {
                mOpenList.Enqueue(link.Cell.Position);
            }
        }

        private void ApplyOccupations(Entity entity)
        {
            if (!entity.HasComponent<IPositionComponent>())
            {
                return;
            }

            if (!entity.TryGetComponent<TileOccupationComponent>(out var occupations))
            {
                return;
            }

            foreach (var occupation in occupations.Occupations)
            {
                // Occupation offsets are relative to the agent's cell. For example, offset (1,0)
                // for an agent at (5,3) maps to (6,3).
                var mapPosition = occupation.RelativePosition + entity.GetAgentGridPosition();

                if (!mGameGrid.IsPositionOnGrid(mapPosition))
                {
                    continue;
                }

                // The clash is only logged. The occupation is still added below, so a cell can end
                // up with more than one blocking entity.
                if (occupation.BlocksPosition && this[mapPosition].IsBlocked)
                {
                    Logger.Default.Error($"Position {mapPosition} cannot be locked, because it is occupied by {this[mapPosition].BlockingEntities.Count} Entities.\n" +
                                         $"New Entity: {entity}, Entities on Tile: {string.Join(", ", this[mapPosition].BlockingEntities.Select(e => e.ToString()).ToArray())}: " +
                                         $"(IMPORTANT: IF THIS HAPPENS AT LEVEL END THIS IS NOT AN ERROR!)");
                }

                this[mapPosition].AddOccupation(entity, occupation);
            }
        }

        private void ApplyInteractions(Entity entity)
        {
            var interactions = entity.GetComponents<TileInteractionComponent>();

            if (!entity.HasComponent<IPositionComponent>())
            {
                return;
            }

            foreach (var interaction in interactions)
            {
                foreach (var tile in interaction.Interactions)
                {
                    var mapPosition = tile.RelativePosition + entity.GetAgentGridPosition();
                    if (!mGameGrid.IsPositionOnGrid(mapPosition))
                    {
                        continue;
                    }

                    this[mapPosition].AddInteraction(entity, tile);
                }
            }
        }

        /// <summary>
        /// Visits every cell in the grid, so the cost of each Update grows with width times height
        /// and not with the entity's footprint.
        /// </summary>
        private void ClearCells(Entity entity)
        {
            for (var x = 0; x < mGameGrid.Dimension.X; x++)
            {
                for (var y = 0; y < mGameGrid.Dimension.Y; y++)
                {
                    mCells[x, y].Clear(entity);
                }
            }
        }

        private bool IsPositionReachable(IntVector2D position)
        {
            return !this[position].IsBlocked;
        }

        private bool NoEntityOnPosition(IntVector2D currentPosition)
        {
            return !this[currentPosition].HasEntities;
        }
    }
}
