using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.RuntimePlatforms
{
    /// <summary>
    /// The desktop runtime platform (Windows, macOS, Linux and the editor): reads its
    /// configuration, levels, localization and localized assets as the console platform does, but
    /// can quit the game, through the application.
    /// </summary>
    [IgnoreForCoverage]
    public class DesktopPlatform : ConsolePlatform
    {
        public override bool CanQuitGame { get { return true; } }

        public DesktopPlatform(ICoroutineService coroutineService, IStreamingAssetFileLoader streamingAssetFileLoader)
            : base(coroutineService, streamingAssetFileLoader)
        {
        }

        public override void QuitGame()
        {
            UnityEngine.Application.Quit();
        }
    }
}
