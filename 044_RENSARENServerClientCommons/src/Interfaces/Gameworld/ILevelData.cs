/*
 * Describes a level through its name, grid, tile effects and spawn points. Core spawn points are
 * kept separately as a settable List.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
	public interface ILevelData
	{
		string Name{ get; }
		IGameGrid Grid { get; }

		IEnumerable<TileEffectDefinition> TileEffects { get; set; }
		IEnumerable<SpawnPointDefinition> SpawnPoints { get; set; }
		List<SpawnPointDefinition> CoreSpawnPoints { get; set; }
	}
}
