/*
 * Provides a map view over a runtime grid by forwarding work to its collaborators. Coordinate
 * conversion, cell lookup and dimensions go to the grid, pathfinding goes to an injected path
 * finder, and reachability goes to an injected reachability calculator. All of these are fixed at
 * construction. Only the walkable-cells query computes anything itself, by scanning the grid.
 */
using Dalvevio.Core.Compatibility;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map.LineOfSight;
using RENSAREN.ServerClientCommons.Interfaces.Pathfinding;
using RENSAREN.Core.Compability.Interfaces.Math;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.ServerClientCommons.Gameworld.Map
{
	public class MapRepresentation : IMapRepresentation
	{
		private readonly IReachabilityCalculator mReachabilityCalculator;
		private readonly IPathFinder mPathFinder;

		/// <summary>
		/// Only stored and exposed; none of this class's own queries consult it.
		/// </summary>
		public ILineOfSightDetectionSystem LineOfSightDetectionSystem { get; private set; }

		public MapRepresentation(IRuntimeGrid gameGrid, IReachabilityCalculator reachabilityCalculator, IPathFinder pathFinder, ILineOfSightDetectionSystem lineOfSightDetectionSystem)
		{
			GameGrid = gameGrid;
			mReachabilityCalculator = reachabilityCalculator;
			mPathFinder = pathFinder;
			LineOfSightDetectionSystem = lineOfSightDetectionSystem;
		}

		/// <summary>
		/// Gets the grid.
		/// </summary>
		/// <value>The grid.</value>
		public IRuntimeGrid GameGrid { get; private set;}
		
		#region IMapRepresentation implementation
		public Vector2D GetWorldPosition(IntVector2D position)
		{
			return GameGrid.MapToWorldCoordinates(position);
		}

		public IntVector2D GetCellCoordinates(Vector2D coordinates)
		{
			return GameGrid.MapToCellCoordinates(coordinates);
		}

		/// <summary>
		/// The range is passed through unchanged, so its meaning is decided by the path finder.
		/// </summary>
		public IPathResult GetPath(IntVector2D start, IntVector2D end, int range)
		{
			return mPathFinder.FindPath(start, end, range);
		}

		public ICellPositionSet GetReachableCells(IntVector2D from, int range)
		{
			// Wraps the single start in a one-element array so both overloads share the same
			// multi-start calculator call.
			return mReachabilityCalculator.GetReachablePositions(new[] {from}, range);
		}

		public ICellPositionSet GetReachableCells(IEnumerable<IntVector2D> from, int range)
		{
			return mReachabilityCalculator.GetReachablePositions(from, range);
		}

		/// <summary>
		/// Visits every cell position in the grid, not just those in the area, and keeps the cells
		/// the area contains whose grid cell is walkable. The cost therefore grows with grid size:
		/// for a 10 by 10 grid and a 2 by 2 area, all 100 positions are tested and at most 4 are
		/// kept.
		/// </summary>
		public ICellPositionSet GetWalkableCellsWithinArea(ICellArea area)
		{
			return new CellPositionSet(GameGrid.GetAllCellPositions()
				.Where(p => area.Contains(p) && GameGrid[p].IsWalkable));
		}
		#endregion
		#region IRuntimeGrid implementation
		public IntVector2D GridDimensions
		{
			get
			{
				return GameGrid.GridDimensions;
			}
		}

		/// <summary>
		/// Forwards straight to GameGrid, so lookups behave exactly like the grid's own indexer.
		/// </summary>
		public IRuntimeGridCell this[IntVector2D position]
		{
			get
			{
				return GameGrid[position];
			}
		}
		#endregion
	}
}
