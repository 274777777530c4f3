using System;
using System.Xml;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.ResourceLoading;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.RuntimePlatforms
{
    /// <summary>
    /// The campaign game's configuration loader: reads the bundled <see cref="BaseConfiguration"/>
    /// through its loading strategy, then merges a local configuration file over it when one
    /// exists. The online client's loader of the same name is
    /// RENSAREN.Client.ResourceLoading.DefaultConfigurationLoader.
    /// </summary>
    public class DefaultConfigurationLoader : IConfigurationLoader
    {
        private readonly ConfigloadingStrategy mLoadingStrategy;
        private readonly IStreamingAssetFileLoader mLocalConfigLoader;
        private readonly IFileExistenceChecker mFileExistenceChecker;
        private readonly string mLocalConfigFilePath;

        /// <param name="localConfigFilePath">A file whose values win over the bundled ones; null for none.</param>
        public DefaultConfigurationLoader(ConfigloadingStrategy loadingStrategy, IStreamingAssetFileLoader localConfigLoader,
            IFileExistenceChecker fileExistenceChecker, string localConfigFilePath)
        {
            mLoadingStrategy = loadingStrategy;
            mLocalConfigLoader = localConfigLoader;
            mFileExistenceChecker = fileExistenceChecker;
            mLocalConfigFilePath = localConfigFilePath;
        }

        public void Load(Action<LoadResult<BaseConfiguration>> callback)
        {
            mLoadingStrategy.Load(loadResult => OnTextLoaded(loadResult, callback));
        }

        private void OnTextLoaded(LoadResult<string> loadResult, Action<LoadResult<BaseConfiguration>> callback)
        {
            // A missing bundled file and one that is no XML both end the load with an error result.
            if (!loadResult.Succeeded)
            {
                callback(LoadResult<BaseConfiguration>.CreateErrorResult(loadResult.Error));
                return;
            }
            var configuration = new XmlDocument();
            try
            {
                configuration.LoadXml(loadResult.Value);
            }
            catch (XmlException e)
            {
                callback(LoadResult<BaseConfiguration>.CreateErrorResult(string.Format("{0}: {1}", mLoadingStrategy.Path, e.Message)));
                return;
            }

            if (string.IsNullOrEmpty(mLocalConfigFilePath) || !mFileExistenceChecker.Exists(mLocalConfigFilePath))
            {
                callback(new LoadResult<BaseConfiguration>(configuration.LoadFrom<BaseConfiguration>()));
                return;
            }
            mLocalConfigLoader.LoadText(mLocalConfigFilePath, localLoadResult =>
            {
                // A local file that can't be read is logged and skipped: the bundled values stay.
                if (localLoadResult.Succeeded && !string.IsNullOrEmpty(localLoadResult.Value))
                {
                    var localConfiguration = new XmlDocument();
                    localConfiguration.LoadXml(localLoadResult.Value);
                    configuration = new XmlDocumentResolver().Replace(configuration, localConfiguration);
                }
                else
                {
                    Logger.Default.Error(string.Format("{0}.{1}(): Local config file at path {2} is not available or empty", nameof(DefaultConfigurationLoader), nameof(Load), mLocalConfigFilePath));
                }
                callback(new LoadResult<BaseConfiguration>(configuration.LoadFrom<BaseConfiguration>()));
            });
        }
    }
}
