/*
 * Read-only view of one mission participant: id, team, core spawn, characters, aether shells,
 * whether the player is human, name, league points, match type, account data and meta-gameplay
 * controller.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
	public interface IPlayerInfo
	{
		ulong ID { get; }
		int TeamID { get; }
		SpawnInfo CoreSpawnInfo { get; }
		IEnumerable<ICharacterInfo> Characters { get; }
		IEnumerable<int> AetherShellIds { get; }
		bool IsHumanPlayer { get; }
		string Name { get; }
		int LeaguePoints { get; }
		Interfaces.Metagameplay.MatchType MatchType { get; }
		IAccountMetagameplayData AccountMetagameplayData { get; }
		IMetaMissionGameplayController MetaGameplay { get; }
	}
}
