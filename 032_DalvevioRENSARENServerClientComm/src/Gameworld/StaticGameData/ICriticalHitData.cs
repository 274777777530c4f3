/*
 * Indexes critical hit definitions by integer id.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public interface ICriticalHitData
    {
        CriticalHit this[int id] { get; }
    }
}
