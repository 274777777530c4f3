/*
 * Holds a level's cell grid and loads it from level XML. Import reads the root Grid element, sizes
 * a GenericGrid from Width, Height and Length, then hands each listed cell element to the cell
 * whose Key matches; lookups, enumeration and coordinate mapping all delegate to that inner grid.
 * The static Parse helpers read tile effects and spawn points from the same level text without
 * building a grid.
 */
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Wrapper;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Math;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace RENSAREN.Core.Compability.Gameplay.Levelrepresentation
{
	public class GameGrid : IGameGrid
	{
		//Names put into constants to avoid problems when refactoring the export of levels.
		private const string GRID = "Grid";
		private const string WIDTH = "Width";
		private const string HEIGHT = "Height";
		private const string CELLLENGTH = "Length";
		private const string KEY = "Key";
		private const string CELLS = "Cells";
		private const string TILE_EFFECTS = "TileEffects";
		private const string TILE_EFFECT = "TileEffect";
		private const string AGENT_SPAWN_POINTS = "AgentSpawnPoints";
		private const string CORE_SPAWN_POINTS = "CoreSpawnPoints";
		private const string SPAWN_POINT = "SpawnPoint";

		/// <summary>
		/// Null until Initialize or Import runs; every member that reads it needs one of those
		/// calls first.
		/// </summary>
		private GenericGrid<GameGridCell> mGrid;

		public void Initialize(IntVector2D dimension, float innerRadius)
		{
			// The second argument becomes the cell length. FakeSource pins the grid origin to
			// world (0,0).
			mGrid = new GenericGrid<GameGridCell>(dimension, innerRadius, (p, k) => new GameGridCell(k, p)) { Source = new FakeSource() };
		}

		public IEnumerator<IGameGridCell> GetEnumerator()
		{
			return mGrid.Select(c => c as IGameGridCell).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public IntVector2D Dimension
		{
			get { return mGrid.Dimension; }
		}

		public IGameGridCell this[IntVector2D position]
		{
			get { return mGrid.GetCell(position); }
		}

		public IGameGridCell GetCellByKey(int key)
		{
			return mGrid.GetCell(key);
		}

		public bool IsPositionOnGrid(IntVector2D position)
		{
			return mGrid.IsPositionOnGrid(position.X, position.Y);
		}

		/// <summary>
		/// The Abs value of the difference vector is cast to int, so any fraction is dropped.
		/// </summary>
		public int GetDistance(IntVector2D from, IntVector2D to)
		{
			return (int)(from - to).Abs();
		}

		/// <summary>
		/// Returns the cell center: with length 2 and the origin at zero, cell (2,3) maps to (5,7).
		/// </summary>
		public Vector2D MapCellToWorldCoordinates(IntVector2D coordinates)
		{
			return mGrid.MapCellToWorldCoordinates(coordinates.X, coordinates.Y);
		}

		public IntVector2D MapToCellCoordinates(Vector2D coordinates)
		{
			// The result is not bounds-checked, so test it with IsPositionOnGrid before using the
			// indexer, which throws for positions off the grid.
			return mGrid.MapToCellCoordinates(coordinates);
		}

		/// <summary>
		/// Imports a game level.
		/// </summary>
		/// <param name="data">The lvl file containing the data.</param>
		public void Import(TextReader data)
		{
			XElement element = XElement.Load(data);

			if (element.Name != GRID)
				throw new ArgumentException("data");

			// Calling Import again replaces the inner grid, dropping all earlier cell state.
			Initialize(new IntVector2D(element.GetElement(WIDTH).ParseInt(), element.GetElement(HEIGHT).ParseInt()), element.GetElement(CELLLENGTH).ParseFloat());

			// Keys are row-major, width*y+x; a key outside the grid throws
			// ArgumentOutOfRangeException, and cells with no element keep their initial state.
			element.GetElement(CELLS).Elements().Apply(c => mGrid.GetCell(c.GetElement(KEY).ParseInt()).Import(this, c));
		}
		
		/// <summary>
		/// Parses the given level-data and returns a ready to use grid.
		/// </summary>
		/// <param name="levelData">The raw level-data.</param>
		/// <returns>A grid ready to use in a level.</returns>
		public static GameGrid ParseGrid(string levelData)
		{
			var grid = new GameGrid();
			StringReader reader = new StringReader(levelData);
			grid.Import(reader);

			return grid;
		}

		public static IEnumerable<TileEffectDefinition> ParseTileEffects(string levelData)
		{
			StringReader reader = new StringReader(levelData);
			return ParseTileEffects(reader);
		}

		public static IEnumerable<SpawnPointDefinition> ParseAgentSpawnPoints(string levelData)
		{
			StringReader reader = new StringReader(levelData);
			return ParseSpawnPoints(reader, AGENT_SPAWN_POINTS);
		}

		public static IEnumerable<SpawnPointDefinition> ParseCoreSpawnPoints(string levelData)
		{
			StringReader reader = new StringReader(levelData);
			return ParseSpawnPoints(reader, CORE_SPAWN_POINTS);
		}

		/// <summary>
		/// Each call parses the whole level text anew; ToList forces the definitions to be built
		/// here, so bad data fails at the call rather than during later enumeration.
		/// </summary>
		private static IEnumerable<TileEffectDefinition> ParseTileEffects(TextReader reader)
		{
			var element = XElement.Load(reader);

			var tileEffectElements = element.Element(TILE_EFFECTS).Elements(TILE_EFFECT).ToList();
			var tileEffectList = tileEffectElements.Select(TileEffectDefinition.CreateDefinitionFromXElement).ToList();

			return tileEffectList;
		}

		private static IEnumerable<SpawnPointDefinition> ParseSpawnPoints(TextReader reader, string spawnPointName)
		{
			var element = XElement.Load(reader);
			var spawnPointsElement = element.Element(spawnPointName);

			// A missing section is logged and yields an empty sequence instead of throwing.
			if (spawnPointsElement == null)
			{
				Logger.Error(string.Format("Spawn point element {0} not found!", spawnPointName));
				return new SpawnPointDefinition[0];
			}

			var spawnPointElements = spawnPointsElement.Elements(SPAWN_POINT).ToList();
			var spawnPoints = spawnPointElements.Select(SpawnPointDefinition.CreateDefinitionFromXElement).ToList();

			return spawnPoints;
		}

		/// <summary>
		/// Always reports world (0,0), so grid and world coordinates differ only by the cell scale.
		/// </summary>
		private class FakeSource : IGameObjectWrapper
		{
			public Vector2D WorldPosition
			{
				get { return Vector2D.Zero; }
			}
		}
	}
}
