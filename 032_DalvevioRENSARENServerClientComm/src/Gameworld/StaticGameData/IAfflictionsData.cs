/*
 * Looks up affliction state components by integer id, through the indexer or through TryGet, whose
 * bool result reports whether the id exists.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public interface IAfflictionsData
    {
        AfflictionStateComponent this[int id] { get; }

        bool TryGet(int id, out AfflictionStateComponent afflictionStateComponent);
    }
}
