/*
 * Base for platform back ends. It keeps the client-started flag, language, presence and controller
 * state, and raises the shared user, controller, pause, online and notification events through
 * protected Fire helpers. User handling, storage and achievement factories, and per-frame work are
 * left to subclasses. A subclass detects a change and calls the matching Fire method. The presence
 * setter calls back into the subclass's UpdateRichPresence only when the value really changes.
 * IsClientStarted is set only by StartClient and StopClient, so an override that skips the base
 * call leaves the flag unchanged.
 */
using System;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Platform
{
    public abstract class APlatform : IPlatform
    {
        public event Action UserChanged;
        public event Action ControllerChanged;
        public event Action GamePaused;
        public event Action GameUnpaused;
        public event Action OnlineStateChanged;
        /// <summary>
        /// Subscribers get the error plus confirm and cancel callbacks; either callback may be null
        /// when raised through the interface defaults.
        /// </summary>
        public event Action<PlatformError, Action, Action> PlatformNotification;

        /// <summary>
        /// This base version sets IsClientStarted before returning and does not call Set on the
        /// promise it returns.
        /// </summary>
        public virtual IPromise<Nothing> StartClient()
        {
            IsClientStarted = true;

            return new Promise<Nothing>();
        }

        /// <summary>
        /// Grants every privilege: the returned promise is already set to true.
        /// </summary>
        public virtual IPromise<bool> CheckPrivilege(PlatformPriviledge priviledge)
        {
            return new Promise<bool>().Set(true);
        }

        /// <summary>
        /// Returns the Language property, which is English unless reassigned after construction.
        /// </summary>
        public virtual string GetPlatformLanguage(string toString)
        {
            return Language;
        }

        public void StopClient()
        {
            IsClientStarted = false;
        }

        public virtual IApplication Application { get; }
        private string mCurrentPresence;

        public string CurrentPresence
        {
            get { return mCurrentPresence; }
            set
            {
                // Strings compare by value, so assigning the same text twice logs and updates only
                // once; setting "Menu" then "Menu" again triggers a single UpdateRichPresence.
                if (mCurrentPresence != value)
                {
                    Logger.Default.Info(string.Format("[{0}] New presence set to: {1}", typeof(APlatform).Name, value));
                    // The field is stored before UpdateRichPresence runs, so the override sees the
                    // new value through CurrentPresence.
                    mCurrentPresence = value;
                    UpdateRichPresence();
                }
            }
        }

        public string Language { get; set; }

        protected APlatform(IApplication application)
        {
            Language = "English";
            Application = application;
        }

        public abstract void Dispose();
        public abstract PlatformSettings Settings { get; }
        public bool IsClientStarted { get; private set; }
        public bool HasController { get; protected set; }
        public bool HasUser
        {
            // Derived on every read from the subclass's ActiveUser and holds no state of its own.
            get { return ActiveUser != null; }
        }
        /// <summary>
        /// Defaults to IsOnline; subclasses override it where network state differs from that.
        /// </summary>
        public virtual bool IsNetworkConnected { get { return IsOnline; } }
        public abstract ISavegameStorage CreateSavegameStorage(IUpdateDispatcher updateDispatcher);
        public abstract IAchievementStorage CreateAchievementStorage();
        public abstract string PlatformName { get; }
        public abstract IUser ActiveUser { get; }
        public abstract bool IsOnline { get; }
        public abstract HardwareVersion GetHardwareVersion();

        public abstract bool EngageUser(bool assignUser);
        public abstract IPromise<Nothing> SwitchUser();
        public abstract void SignOut();
        public abstract void IncreaseStat(Stats.StatName statName);

        public abstract void Update(IDeltaTime delta);

        public void ShowNotification(PlatformError error, Action confirm, Action cancel)
        {
            // With no subscriber nothing is shown and neither callback ever runs.
            if (PlatformNotification != null)
                PlatformNotification(error, confirm, cancel);
        }

        protected void FireUserChanged()
        {
            // An event field stays null until something subscribes, hence the null check in each
            // Fire helper.
            if (UserChanged != null)
                UserChanged();
        }

        protected void FireControllerChanged()
        {
            if (ControllerChanged != null)
                ControllerChanged();
        }

        protected void FireGamePaused()
        {
            Logger.Default.Info(string.Format("{0}.{1}()", "APlatform", "FireGamePaused"));
            if (GamePaused != null)
                GamePaused();
        }

        protected void FireGameUnpaused()
        {
            Logger.Default.Info(string.Format("{0}.{1}()", "APlatform", "FireGameUnpaused"));
            if (GameUnpaused != null)
                GameUnpaused();
        }

        protected void FireOnlineStateChanged()
        {
            // The logged value is whatever IsOnline returns at the moment this is called.
            Logger.Default.Info(string.Format("{0}.{1}() online: {2})", "APlatform", "FireOnlineStateChanged", IsOnline));
            if (OnlineStateChanged != null)
                OnlineStateChanged();
        }

        /// <summary>
        /// Does nothing unless a platform overrides it.
        /// </summary>
        public virtual void ToggleOnlineState()
        {
        }

        protected abstract void UpdateRichPresence();
        public abstract void DisableSplashScreen();
    }
}
