/*
 * Holds the static game data in a property that can be both read and set.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;

namespace RENSAREN.UnityCommons.Data {
    public interface IStaticDataRepository {
        IStaticData StaticData { get; set; }
    }
}
