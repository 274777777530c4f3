/*
 * Lazily loads one process-wide configuration object from an XML file, first writing a default
 * file when none exists. A lock serializes access, so the file is read at most once and every
 * caller receives the same cached instance.
 */
using System.IO;
using RENSAREN.Core.Compatibility.Utilities;
using System.Xml.Serialization;

namespace RENSAREN.UnityCommons.Gameplay
{
    public class ContentProjectConfiguration
    {
        private const string CONFIGURATION_FILE_NAME = "ContentProjectConfig.xml";

        /// <summary>
        /// Cached instance; stays null until the first GetConfiguration call.
        /// </summary>
        private static ContentProjectConfiguration sConfiguration;

        private static readonly object sConfigurationLock = new object();
        
        public bool UseOmniGrid { get; set; }

        public static ContentProjectConfiguration GetConfiguration()
        {
            lock (sConfigurationLock)
            {
                if (sConfiguration == null)
                {
                    sConfiguration = LoadConfiguration();
                }

                return sConfiguration;
            }
        }

        private static ContentProjectConfiguration LoadConfiguration()
        {
            // The file name is relative, so it is resolved against the process's current working
            // directory. A missing file is replaced by one with UseOmniGrid set to true before
            // loading.
            if (!File.Exists(CONFIGURATION_FILE_NAME))
            {
                XmlUtilities.Save(CreateDefaultConfiguration(), CONFIGURATION_FILE_NAME);
            }

            return XmlUtilities.Load<ContentProjectConfiguration>(CONFIGURATION_FILE_NAME);
        }

        private static ContentProjectConfiguration CreateDefaultConfiguration()
        {
            return new ContentProjectConfiguration()
            {
                UseOmniGrid = true
            };
        }
    }
}
