/*
 * Maps gaming-platform names from configuration to an AuthenticationType and holds the
 * process-wide IRuntimePlatform. Instance and Initialize share sInstance under one lock, so a read
 * never overlaps a swap. Until Initialize runs, readers get the DefaultPlatform the field starts
 * with.
 */
using System;
using RENSAREN.Client.Interfaces.RuntimePlatforms;

namespace RENSAREN.Client
{
    public static class ClientRuntimePlatform
    {
        private const string GAMINGPLATTFORM_STEAM = "Steam";
        private const string GAMINGPLATFORM_RENTERIO = "Renterio";
        private const string GAMINGPLATFORM_GANDROMEDA = "Gandromeda";
        private const string GAMINGPLATFORM_IOS = "iOS";
        private const string GAMINGPLATFORM_ANDROID = "Android";
        private const string GAMINGPLATFORM_STANDALONEMOBILELOGIN = "StandaloneMobileLogin";
        private const string GAMINGPLATFORM_FACEBOOK_HACK = "FacebookHack";
        /// <summary>
        /// Starts non-null, so Instance works before Initialize. Only a factory whose
        /// CreatePlatform returns null makes the getter throw.
        /// </summary>
        private static IRuntimePlatform sInstance = new RuntimePlatforms.DefaultPlatform();
        private static readonly object sInstanceLock = new object();

        public static IRuntimePlatform Instance
        {
            get
            {
                lock (sInstanceLock)
                {
                    if (sInstance == null)
                        throw new InvalidOperationException("RuntimePlatform instance must be initialized, before it can be accessed.");
                    return sInstance;
                }
            }
        }

        public static void Initialize(RuntimePlatformFactory platformFactory)
        {
            lock (sInstanceLock)
            {
                sInstance = platformFactory.CreatePlatform();
            }
        }
        
        /// <summary>
        /// Matching ignores case, so "steam" and "STEAM" both give Steam. Renterio and Gandromeda
        /// share SSO, and the three mobile names share Mobile. Unknown names, and null, fall
        /// through to Default, because IsPlatform calls Equals on the constant and passes the input
        /// as the argument.
        /// </summary>
        public static AuthenticationType GetAuthenticationType(string platform)
        {
            if (platform.IsPlatform(GAMINGPLATTFORM_STEAM))
                return AuthenticationType.Steam;
            else if (platform.IsPlatform(GAMINGPLATFORM_RENTERIO) || platform.IsPlatform(GAMINGPLATFORM_GANDROMEDA))
                return AuthenticationType.SSO;
            else if (platform.IsPlatform(GAMINGPLATFORM_IOS) || platform.IsPlatform(GAMINGPLATFORM_ANDROID) || platform.IsPlatform(GAMINGPLATFORM_STANDALONEMOBILELOGIN))
                return AuthenticationType.Mobile;
            else if (platform.IsPlatform(GAMINGPLATFORM_FACEBOOK_HACK))
                return AuthenticationType.FacebookHack;
            else
                return AuthenticationType.Default;
        }

        /// <summary>
        /// The constant is the receiver of Equals, so a null self compares as false rather than
        /// throwing.
        /// </summary>
        private static bool IsPlatform(this string self, string platform)
        {
            return platform.Equals(self, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
