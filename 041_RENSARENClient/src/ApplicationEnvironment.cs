using RENSAREN.Client.Interfaces.ResourceLoading;
using UnityEngine;

namespace RENSAREN.Client
{
    /// <summary>
    /// Unity-backed environment queries of the online client. The platform checks come from the
    /// shared <see cref="ResourceLoading.ApplicationEnvironment"/>; this adds the paths and the
    /// web player and mobile checks that <see cref="RuntimePlatformFactory"/> reads.
    /// </summary>
    public class ApplicationEnvironment : ResourceLoading.ApplicationEnvironment, IApplicationEnvironment
    {
        public bool IsWebPlayer
        {
            get { return Application.isWebPlayer; }
        }

        public string AbsoluteURL
        {
            get { return Application.absoluteURL; }
        }

        public bool IsPlaying
        {
            get { return Application.isPlaying; }
        }

        public string DataPath
        {
            get { return Application.dataPath; }
        }

        public bool IsMobile
        {
            get { return Application.isMobilePlatform; }
        }

        public string StreamedAssetsPath
        {
            get { return Application.streamingAssetsPath; }
        }

        /// <summary>
        /// The RuntimePlatform enum name, as CurrentPlatform.
        /// </summary>
        public string Platform
        {
            get { return CurrentPlatform; }
        }
    }
}
