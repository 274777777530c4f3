/*
 * Lazily creates one shared configuration per process. The first GetConfiguration call loads it
 * under a lock, and later calls return the cached instance, so edits to the file after that first
 * call are not seen. Loading first writes a default file if none exists, then reads whatever the
 * file holds.
 */
using System.IO;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.UnityCommons.Gameplay
{
    public class ContentProjectConfiguration
    {
        private const string CONFIGURATION_FILE_NAME = "ContentProjectConfig.xml";

        private static readonly object sConfigurationLock = new object();

        private static ContentProjectConfiguration sConfiguration;

        public static ContentProjectConfiguration GetConfiguration()
        {
            lock (sConfigurationLock)
            {
                if (sConfiguration == null)
                    sConfiguration = LoadConfiguration();

                return sConfiguration;
            }
        }

        private static ContentProjectConfiguration LoadConfiguration()
        {
            // The file name is relative, so it resolves against the current working directory.
            if (!File.Exists(CONFIGURATION_FILE_NAME))
                XmlUtilities.Save(CreateDefaultConfiguration(), CONFIGURATION_FILE_NAME);

            return XmlUtilities.Load<ContentProjectConfiguration>(CONFIGURATION_FILE_NAME);
        }

        private static ContentProjectConfiguration CreateDefaultConfiguration()
        {
            return new ContentProjectConfiguration
                   {
                       UseOmniGrid = true
                   };
        }

        public bool UseOmniGrid { get; set; }
    }
}
