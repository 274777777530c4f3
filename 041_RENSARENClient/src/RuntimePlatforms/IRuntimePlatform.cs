/*
 * Abstracts the platform the client runs on: quitting, coroutine service and platform name, plus
 * factories for configuration, level and localization loaders, localized assets and console input
 * mapping.
 */
using RENSAREN.Client.Mission;
using RENSAREN.Client.ResourceLoading;
using RENSAREN.Client.UserInterface;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.ResourceLoading;
using System;

namespace RENSAREN.Client.RuntimePlatforms
{
    public interface IRuntimePlatform
    {
        bool CanQuitGame { get; }
        void QuitGame();

        ICoroutineService CoroutineService { get; }
        string Platform { get; }

        IConfigurationLoader CreateConfigurationLoader();
        ILevelLoader CreateLevelLoader();
        IConsoleInputMapping CreateConsoleInputMapping( IInputController inputController );
        ILocalizationLoader CreateLocalizationLoader( string language );

        /// <summary>
        /// Static data setup signals completion through the callback.
        /// </summary>
        void InitializeStaticData( Action callback );
        ILocalizedAssetsProvider CreateLocalizedAssetsProvider( string language );
    }
}
