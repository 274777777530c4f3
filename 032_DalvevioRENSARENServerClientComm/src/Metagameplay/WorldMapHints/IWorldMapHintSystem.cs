/*
 * Gives a gameworld system's list of world map battle hints.
 */
using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.WorldMapHints
{
	public interface IWorldMapHintSystem: IGameworldSystem, IEventSystemInterest
	{
		List<WorldMapBattleHint> BattleEvents { get; }
	}
}
