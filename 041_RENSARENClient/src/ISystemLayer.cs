/*
 * Contract for the system layer, which gathers client services: update dispatching, configuration,
 * static data, the UI factory and view model, screenshots, scene loading, runtime platform and
 * platform, localized assets, input, audio and settings. It is both an ILayer and an
 * ISystemCommandLayer. Besides exposing services, it loads asset bundles through a promise and
 * sets whether to wait for the splash screen. It also closes the current platform notification and
 * sets that notification's input handle.
 */
using RENSAREN.Client;
using RENSAREN.Client.UserInterface;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.Client.Configuration;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.RuntimePlatforms;
using Dalvevio.Platform;
using RENSAREN.UnityCommons.Input;
using Dalvevio.Audio;
using RENSAREN.Client.Settings;
using RENSAREN.Core.Compatibility.CommandProcessing;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Client.Mission;
using System;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client
{
    public interface ISystemLayer : ILayer, IDisposable, ISystemCommandLayer
    {
        IUpdateDispatcher UpdateDispatcher { get; }
        BaseConfiguration BaseConfiguration { get; }
        ISystemUIViewModel SystemUIViewModel { get; }
        IStaticData StaticData { get; }
        IUserInterfaceElementFactory UIFactory { get; }
        IScreenshotManager ScreenshotManager { get; }
        ISceneLoader SceneLoader { get; }
        IRuntimePlatform RuntimePlatform { get; }
        IPlatform Platform { get; }
        ILocalizedAssetsProvider LocalizedAssetsProvider { get; }

        IPromise<Nothing> LoadAssetBundles();
        IInputController InputController { get; }
        IInputManager InputManager { get; }
        IAudioEngine AudioEngine { get; }
        ISettingsSystem SettingsSystem { get; }

        void WaitForSplashScreenFinished(bool wait);
        void CloseCurrentPlatformNotification();
        void SetCurrentNotificationInputHandle(InputMapObject newObj);
    }
}
