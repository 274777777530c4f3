/*
 * Indexes critical hit tables by integer id, each an identifiable loot item typed over
 * CriticalHit.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public interface ICriticalHitTableData
    {
        IIdentifiableLootItem<CriticalHit> this[int id] { get; }
    }
}
