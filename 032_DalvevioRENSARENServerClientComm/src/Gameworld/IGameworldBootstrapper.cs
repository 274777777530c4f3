/*
 * Initializes a gameworld from level data and a log context, and exposes its communication target
 * and gameworld controller.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface IGameworldBootstrapper
    {
        void Initialize( ILevelData levelData, object logContext );

        IGameworldCommunicationTarget CommunicationTarget { get; }

        IGameworldController GameworldController { get; }
    }
}
