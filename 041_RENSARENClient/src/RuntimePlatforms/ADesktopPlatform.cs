/*
 * Shared base for desktop runtime platforms. It implements console input mapping, the savegame
 * folder and static data initialization itself, and leaves loader creation, quitting and the
 * coroutine service to subclasses. Static data is initialized from a folder named in a hint file
 * when that file exists, and from streaming assets otherwise.
 */
using System;
using System.IO;
using RENSAREN.Client.Mission;
using RENSAREN.Client.ResourceLoading;
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Utilities;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Data;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.ResourceLoading;

namespace RENSAREN.Client.RuntimePlatforms
{
    /// <summary>
    /// Base implementation for all desktop environments, that should share common code base
    /// </summary>
    [IgnoreForCoverage]
    public abstract class ADesktopPlatform : IRuntimePlatform
    {
        /// <summary>
        /// A relative file name, so FileInfo resolves it against the process's current working
        /// directory.
        /// </summary>
        private const string HINT_FILE = "StaticDataLoadingHint.xml";
        public abstract IConfigurationLoader CreateConfigurationLoader();
        public static string SavegameStoragePath
        {
            // Savegames go to a fixed subfolder of the user's documents folder; the path is
            // rebuilt on every read.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Jagged Alliance Rage"); }
        }

        public IConsoleInputMapping CreateConsoleInputMapping(IInputController inputController)
        {
            return new DefaultConsoleInputMapping(inputController);
        }

        public abstract ILevelLoader CreateLevelLoader();
        public abstract ILocalizationLoader CreateLocalizationLoader(string language);
        public abstract void QuitGame();
        public void InitializeStaticData(Action callback)
        {
            var fileInfo = new FileInfo(HINT_FILE);
            if (fileInfo.Exists)
            {
                // fileInfo.Name equals HINT_FILE here, so the file read is the same one that
                // passed the existence check.
                var loadingHint = XmlUtilities.Load<StaticDataLoadingHint>(fileInfo.Name);
                StaticDataRepository.InitializeFromLoadingHint(callback, loadingHint.RelativeTargetFolder);
            }
            else
            {
                // Without a hint file, static data comes from streaming assets; both branches pass
                // the callback on to StaticDataRepository.
                StaticDataRepository.InitializeFromStreamingAssets(callback);
            }
        }

        public abstract ILocalizedAssetsProvider CreateLocalizedAssetsProvider(string language);

        public abstract ICoroutineService CoroutineService { get; }
        public abstract string Platform { get; }
        public abstract bool CanQuitGame { get; }
    }
}
