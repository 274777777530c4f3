/*
 * Global data holding versioning info and activity data.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public interface IGlobalData
    {
        VersioningInfo VersioningInfo { get; }

        ActivityData Activities { get; }
    }
}
