/*
 * ConfigurationAssembly keeps a base configuration together with the current language and platform
 * strings. ParseInfo turns them into one multi-line, human-readable summary. It only formats the
 * stored values and does not parse or check any of them.
 */
using RENSAREN.Client.Interfaces.Configuration;

namespace RENSAREN.Client.Configuration
{
    public class ConfigurationAssembly
    {
        private readonly Interfaces.Configuration.BaseConfiguration mConfig;
        private readonly string mCurrentLanguage;
        private readonly string mPlatform;

        /// <summary>
        /// The values are stored as passed in. A null config makes ParseInfo throw
        /// NullReferenceException when it reads the first config property.
        /// </summary>
        public ConfigurationAssembly(Interfaces.Configuration.BaseConfiguration config, string currentLanguage, string platform)
        {
            mConfig = config;
            mCurrentLanguage = currentLanguage;
            mPlatform = platform;
        }

        public string ParseInfo()
        {
            // Each placeholder index matches the position of an argument below. {0} is the
            // platform, {1} the version, and {6}@{7} joins the catalogue game name and service
            // address. Adding a line needs a new index and an argument in that same position, or
            // string.Format throws FormatException.
            return string.Format("Configuration for {0} v{1} : " +
                                "\nUsing FENREREN : {2}" +
                                "\nApple store link : {3}" +
                                "\nGoogle store link : {4}" +
                                "\nBuildname : {5}" +
                                "\nCatalogue : {6}@{7}" +
                                "\nLanguage : {8} / Default language : {9}" +
                                "\nGaming platform : {10}" +
                                "\nServer address : {11}" +
                                "\nNews windows path : {12}" +
                                "\nMatchmaking URL : {13}" +
                                "\nDatamining URL : {14}" +
                                "\nChat URL : {15}",
                mPlatform,
                mConfig.Version,
                mConfig.UseNoPlayNoFun,
                mConfig.AppleStoreLink,
                mConfig.GoogleStoreLink,
                mConfig.BuildName,
                mConfig.CatalogueGameName,
                mConfig.CatalogueServiceUrl,
                mCurrentLanguage,
                mConfig.DefaultLanguage,
                mConfig.GamingPlatform,
                mConfig.ServerAddress,
                mConfig.NewsWindowTextFilePath,
                mConfig.MatchmakingServiceAddress,
                mConfig.DataMining,
                mConfig.Chat);
        }
    }
}
