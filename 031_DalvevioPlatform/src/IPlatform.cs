/*
 * Contract for a platform back end, implemented by APlatform. It covers client start and stop,
 * user and controller state, privilege checks, storage and achievement factories, presence,
 * language and hardware queries. It also declares the events through which the platform reports
 * user, controller, pause, online and error changes.
 */
using System;
using RENSAREN.Core.Compatibility.Timing;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Platform
{
    public interface IPlatform : IDisposable, IUpdatableSystem
    {
        string                 PlatformName           { get; }
        PlatformSettings       Settings               { get; }
        bool                   IsClientStarted        { get; }
        bool HasController { get; }
        bool HasUser { get; }
        bool IsOnline          { get; }
        bool                   IsNetworkConnected     { get; }
        string CurrentPresence { get; set; }
        string                 Language { get; set; }
        event Action                                             UserChanged;
        event Action ControllerChanged;
        event Action                                             GamePaused;
        event Action GameUnpaused;
        event Action OnlineStateChanged;
        event Action<PlatformError, System.Action, System.Action> PlatformNotification;

        IPromise<Nothing> StartClient();
        IPromise<bool>    CheckPrivilege(PlatformPriviledge priviledge);
        void              StopClient   ();

        ISavegameStorage     CreateSavegameStorage   (IUpdateDispatcher updateDispatcher);
        IAchievementStorage  CreateAchievementStorage();
        IApplication         Application            { get; }

        IUser ActiveUser { get; }

        bool EngageUser   (bool assignUser);
        IPromise<Nothing>    SwitchUser    ();
        void SignOut       ();
        void IncreaseStat(Stats.StatName statName);
        /// <summary>
        /// These default arguments apply only when calling through IPlatform; APlatform's own
        /// ShowNotification declares none, so calls through that type must pass both callbacks.
        /// </summary>
        void                 ShowNotification(PlatformError error, Action confirm = null, Action cancel = null);
        void ToggleOnlineState();
        string GetPlatformLanguage(string toString);
        void DisableSplashScreen();
        HardwareVersion GetHardwareVersion();
    }
}
