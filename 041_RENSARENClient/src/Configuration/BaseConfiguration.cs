using System.Xml.Serialization;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace RENSAREN.Client.Configuration
{
    /// <summary>
    /// Root client settings read from configuration. DemoMode is created in the constructor so it
    /// is never null unless set explicitly.
    /// </summary>
    public class BaseConfiguration
    {
        [UsedImplicitly]
        public BaseConfiguration()
        {
            DemoMode = new DemoModeConfiguration();
        }

        /// <summary>
        /// Global software version
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// The name of the ini file. Used to get the correct content from platform service, etc.
        /// </summary>
        public string BuildName { get; set; }

        /// <summary>
        /// The path for remot config settings
        /// </summary>
        public string RemoteClientBaseConfigPath { get; set; }

        /// <summary>
        /// Indicates whether debug mode is running or not.
        /// </summary>
        public bool DebugMode { get; set; }

        /// <summary>
        /// Indicates whether remote configurations should be used or not
        /// </summary>
        public bool UseRemoteConfigs { get; set; }

        /// <summary>
        /// Indicates default input device (mouse or gamepad)
        /// </summary>
        public bool UseControllerAsDefault { get; set; }

        /// <summary>
        /// Not explained by the code shown; units and meaning come from the code that reads it.
        /// </summary>
        public int ScreenSleepTimeout { get; set; }

        /// <summary>
        /// Enables the tracing of all commands to the server
        /// </summary>
        public bool EnableCommandTracing { get; set; }

        /// <summary>
        /// Indicates whether test mode is running or not.
        /// </summary>
        public bool AutoTest { get; set; }

        /// <summary>
        /// The demo mode configuration
        /// </summary>
        public DemoModeConfiguration DemoMode { get; set; }
    }
}
