/*
 * Looks up status effect components by integer id, through the indexer or TryGet.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
	public interface IStatusEffectData
	{
		StatusEffectComponent this[int id] { get; }

		/// <summary>
		/// Offers a lookup whose bool result, rather than the indexer, tells the caller whether an
		/// id was found.
		/// </summary>
		bool TryGet(int id, out StatusEffectComponent statusEffectComponent);
	}
}
