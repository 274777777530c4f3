using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld
{
	/// <summary>
	/// Default implementation of the <see cref="ILevelData"/> interface.
	/// </summary>
	public class LevelData : ILevelData
	{
		/// <summary>
		/// Initialises a new instance of the <see cref="LevelData"/> class.
		/// </summary>
		/// <param name="name">The name of the level.</param>
		public LevelData(string name)
		{
			// The name is stored as given, null included, and cannot be changed after
			// construction.
			Name = name;
			// Both lists start empty so TileEffects and SpawnPoints can be enumerated before a
			// level is loaded; Grid stays null and Initialized false until set.
			TileEffects = new List<TileEffectDefinition>();
			SpawnPoints = new List<SpawnPointDefinition>();
		}

		/// <summary>
		/// Gets the name of the level.
		/// </summary>
		/// <value>The level name.</value>
		public string Name { get; private set; }

		/// <summary>
		/// Gets or sets the grid.
		/// </summary>
		/// <value>The grid.</value>
		public IGameGrid Grid { get; set; }

		/// <summary>
		/// Gets or sets the tile effects.
		/// </summary>
		/// <value>The tile effects.</value>
		public IEnumerable<TileEffectDefinition> TileEffects { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this level is initialised.
		/// </summary>
		/// <value><c>true</c> if initialised; otherwise, <c>false</c>.</value>
		public bool Initialized { get; set; }

		/// <summary>
		/// Gets or sets the spawn points.
		/// </summary>
		/// <value>The spawn points.</value>
		public IEnumerable<SpawnPointDefinition> SpawnPoints { get; set; }

		/// <summary>
		/// Gets or sets the core spawn points.
		/// </summary>
		/// <value>The core spawn points.</value>
		public List<SpawnPointDefinition> CoreSpawnPoints { get; set; }
	}
}
