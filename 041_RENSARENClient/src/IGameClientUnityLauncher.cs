/*
 * Exposes the coroutine service, the debug menu and its console, and the game client. It also lets
 * callers hide or show debug information.
 */
using RENSAREN.Client.Debugging;
using RENSAREN.UnityCommons;

namespace RENSAREN.Client
{
    public interface IGameClientUnityLauncher
    {
        ICoroutineService CoroutineService { get; }
        IDebugMenu DebugMenu { get; }
        IDebugMenuConsole DebugMenuConsole { get; }
        IGameClientNonUnity GameClient { get; }


        /// <summary>
        /// Hide/show debug menu
        /// </summary>
        void HideDebugInfo(bool hide);
    }
}
