using System;

namespace RENSAREN.Client.RuntimePlatforms
{
    /// <summary>
    /// Holds the campaign game's process-wide runtime platform, which the PlatformUnityLauncher
    /// creates first. (The online client's holder is RENSAREN.Client.ClientRuntimePlatform.)
    /// </summary>
    public static class CampaignRuntimePlatform
    {
        private static IRuntimePlatform sInstance;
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

        /// <summary>
        /// Replaces the platform set before, for every later reader.
        /// </summary>
        public static void Initialize(RuntimePlatformFactory platformFactory)
        {
            lock (sInstanceLock)
            {
                sInstance = platformFactory.CreatePlatform();
            }
        }
    }
}
