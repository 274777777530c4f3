/*
 * Turns player infos into a player collection. Each info yields a Player that holds a core (a
 * Ship), its characters and the shared entity system. Core, character and skin data are looked up
 * in the static game data by template and skin IDs.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Metagameplay;

namespace RENSAREN.ServerClientCommons.Gameworld
{
	public class PlayerFactory
	{
		private readonly IEntitySystem mEntitySystem;

		public PlayerFactory( IEntitySystem entitySystem )
		{
			mEntitySystem = entitySystem;
		}

		public IPlayerCollection CreatePlayers( IEnumerable<IPlayerInfo> playerInfos )
		{
			// Select is deferred, so CreatePlayer runs only when the sequence is enumerated.
			return new PlayerCollection( playerInfos.Select( CreatePlayer ) );
		}

		private IPlayer CreatePlayer( IPlayerInfo playerInfo )
		{
			return new Player( playerInfo,
							   CreateCore( playerInfo.CoreSpawnInfo ),
							   playerInfo.Characters.Select( ( info ) => CreateCharacter( info.TemplateId, info.SkinId ) ),
							   mEntitySystem );
		}

		private ICore CreateCore(SpawnInfo spawnInfo)
		{
			// TemplateID is cast to ulong to index Cores, while SkinID indexes Skins directly.
			return new Ship(Metagameplay.StaticGameData.Instance.Cores[(ulong)spawnInfo.TemplateID], spawnInfo, Metagameplay.StaticGameData.Instance.Skins[spawnInfo.SkinID]);
		}

		static private ICharacter CreateCharacter(int templateId, ulong skinId)
		{
			return new Character(Metagameplay.StaticGameData.Instance.Characters[(ulong)templateId], Metagameplay.StaticGameData.Instance.Skins[skinId]);
		}
	}
}
