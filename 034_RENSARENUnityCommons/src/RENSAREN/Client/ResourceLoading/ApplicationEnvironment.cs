/*
 * Answers each platform question by comparing UnityEngine.Application.platform with
 * RuntimePlatform values on every read, with nothing cached. This is the default that
 * AnApplicationEnvironment installs as Current. Several flags can be true at once: on a macOS
 * player both IsStandalone and IsMacOSX are true.
 */
namespace RENSAREN.Client.ResourceLoading
{
    using global::RENSAREN.UnityCommons;
    using UnityEngine;

    public class ApplicationEnvironment : AnApplicationEnvironment
    {
        public override bool IsAndroid
        {
            get
            {
                return UnityEngine.Application.platform == RuntimePlatform.Android;
            }
        }

        public override bool IsIOS
        {
            get
            {
                return UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer;
            }
        }

        public override bool IsStandalone
        {
            get
            {
                // Only built Windows, macOS and Linux players count here; editor platforms return
                // false and are reported by IsEditor instead.
                return UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer
                    || UnityEngine.Application.platform == RuntimePlatform.OSXPlayer
                    || UnityEngine.Application.platform == RuntimePlatform.LinuxPlayer;
            }
        }

        public override bool IsConsole
        {
            get
            {
                // Built from the two console flags, so any console platform that IsPS4 and
                // IsXBoxOne don't match reports false.
                return IsPS4 || IsXBoxOne;
            }
        }

        public override bool IsMacOSX
        {
            get
            {
                // True only for the macOS player, not for the macOS editor.
                return UnityEngine.Application.platform == RuntimePlatform.OSXPlayer;
            }
        }

        public override bool IsXBoxOne
        {
            get
            {
                return UnityEngine.Application.platform == RuntimePlatform.XboxOne;
            }
        }

        public override bool IsPS4
        {
            get
            {
                return UnityEngine.Application.platform == RuntimePlatform.PS4;
            }
        }

        public override bool IsEditor
        {
            get
            {
                RuntimePlatform platform = UnityEngine.Application.platform;
                // The Windows, macOS and Linux editors give true; every other platform, including
                // all built players, gives false.
                switch (platform)
                {
                    case RuntimePlatform.WindowsEditor:
                    case RuntimePlatform.OSXEditor:
                    case RuntimePlatform.LinuxEditor:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public override string CurrentPlatform
        {
            get
            {
                // The enum member's name, for example "Android" or "WindowsEditor".
                return UnityEngine.Application.platform.ToString();
            }
        }
    }
}
