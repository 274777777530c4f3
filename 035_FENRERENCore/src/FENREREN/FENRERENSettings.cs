using FENREREN.Core.Tracking;

namespace FENREREN
{
    /// <summary>
    /// The SDK's settings: the game's app id, the tracking server and the device profile sent to it.
    /// The server is this machine unless the game sets another.
    /// </summary>
    public class FENRERENSettings
    {
        private static FENRERENSettings sInstance;

        public static FENRERENSettings Instance
        {
            get { return sInstance ?? (sInstance = new FENRERENSettings()); }
        }

        public string AppId = string.Empty;

        public string ServerUrl = "http://localhost";

        public DeviceProfile DeviceProfile;
    }
}
