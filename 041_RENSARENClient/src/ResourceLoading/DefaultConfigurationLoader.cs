/*
 * Builds a BaseConfiguration from a bundled XML file, then merges an optional remote XML file and
 * an optional local XML file into it, in that order. Each step runs inside the previous loader's
 * callback, and all of them read and replace the shared mBaseConfiguration document. The typed
 * configuration is read from that document only after both overlays are done. An overlay that is
 * missing, empty or not XML is logged and skipped, and the load goes on.
 */
using System;
using System.Linq;
using System.Xml;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.ResourceLoading;
using RENSAREN.Core.Compability;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Utilities;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using UnityEngine;

namespace RENSAREN.Client.ResourceLoading
{
    /// <summary>
    /// Default config loader loading the <see cref="BaseConfiguration"/> class from an XML file.
    /// </summary>
    public class DefaultConfigurationLoader : Interfaces.ResourceLoading.IConfigurationLoader
    {
        /// <summary>
        /// Path of the bundled configuration, passed to mConfigLoader on every Load call.
        /// </summary>
        private readonly string mConfigFilePath;
        private readonly IFileLoader mConfigLoader;
        private readonly IFileLoader mLocalConfigLoader;
        private readonly IRemoteFileLoader mRemoteConfigFileLoader;
        /// <summary>
        /// Not readonly because LoadLocalConfig clears it after first use, so a second Load on the
        /// same instance skips the local overlay.
        /// </summary>
        private string mLocalConfigFilePath;
        /// <summary>
        /// Working document: each Load sets it to the freshly parsed bundled file, and each
        /// successful overlay merge then replaces it.
        /// </summary>
        private XmlDocument mBaseConfiguration;

        /// <summary>
        /// The local path and loader are optional; with a null or blank path the local overlay is
        /// skipped and localConfigLoader is never called.
        /// </summary>
        public DefaultConfigurationLoader(string configFilePath, IFileLoader configLoader, IRemoteFileLoader remoteConfigFileLoader, string localConfigFilePath = null, IFileLoader localConfigLoader = null)
        {
            mLocalConfigLoader = localConfigLoader;
            mRemoteConfigFileLoader = remoteConfigFileLoader;
            mConfigFilePath = configFilePath;
            mLocalConfigFilePath = localConfigFilePath;
            mConfigLoader = configLoader;
        }

        /// <inheritdoc />
        public void Load(Action<LoadResult<BaseConfiguration>> callback)
        {
            // Loading is a chain of callbacks: the bundled file first, then the remote overlay,
            // then the local overlay. The callback is invoked exactly once, with either the merged
            // configuration or the bundled file's error (missing, or not XML).
            mConfigLoader.LoadText(mConfigFilePath, loadResult => OnTextLoaded(loadResult, callback));
        }

        private void OnTextLoaded(LoadResult<string> loadResult, Action<LoadResult<BaseConfiguration>> callback)
        {
            if (loadResult.Succeeded)
            {
                // A new document on each load means a repeated Load starts again from the bundled
                // file, not from earlier merged overlays.
                mBaseConfiguration = new XmlDocument();
                try
                {
                    mBaseConfiguration.LoadXml(loadResult.Value);
                }
                catch (XmlException e)
                {
                    // A bundled file that is no XML ends the load with an error result, as a
                    // missing one does.
                    callback.Invoke(LoadResult<BaseConfiguration>.CreateErrorResult(e.Message));
                    return;
                }

                // The remote overlay is merged first and the local one last, so the local file's
                // replacements are applied on top; the result is deserialized only after both
                // callbacks have run.
                LoadRemoteConfig(() => LoadLocalConfig(() => callback.Invoke(new LoadResult<BaseConfiguration>(mBaseConfiguration.LoadFrom<BaseConfiguration>()))));
            }
            else
            {
                // The bundled loader's error is passed on unchanged, and neither overlay is
                // attempted.
                callback.Invoke(LoadResult<BaseConfiguration>.CreateErrorResult(loadResult.Error));
            }
        }

        private void LoadLocalConfig(Action callback)
        {
            // Copied before the field is cleared, so the callback below can still log and use the
            // path.
            var localConfigFilePath = mLocalConfigFilePath;
            if (localConfigFilePath.IsNullOrWhitespace())
            {
                callback.Invoke();
                return;
            }
            mLocalConfigFilePath = string.Empty; //prevents another local config file from being loaded after this one
            mLocalConfigLoader.LoadText(localConfigFilePath, localLoadResult =>
                                                                 {
                                                                     // Only the text is checked, not a success flag, so a
                                                                     // failed read and an empty file end here alike, and
                                                                     // the chain continues with the current document.
                                                                     if (string.IsNullOrEmpty(localLoadResult.Value))
                                                                     {
                                                                         Logger.Error("DefaultConfigurationLoader.LoadLocalConfig(): Local config file at path {0} is not available or empty", localConfigFilePath);
                                                                         callback.Invoke();
                                                                         return;
                                                                     }
                                                                     ReplaceBaseConfiguration(localLoadResult.Value, localConfigFilePath);
                                                                     callback();
                                                                 });
        }

        private void LoadRemoteConfig(Action callback)
        {
            // The remote path is read from the bundled document, so only the bundled file can name
            // a remote overlay.
            var baseConfig = mBaseConfiguration.LoadFrom<BaseConfiguration>();
            var remoteConfigFilePath = baseConfig.RemoteClientBaseConfigPath;
            if (remoteConfigFilePath.IsNullOrWhitespace())
            {
                callback.Invoke();
                return;
            }
            // The int overload of Random.Range excludes its upper bound and may return a negative
            // value, giving for example "config.xml?stamp=-1834".
            remoteConfigFilePath += "?stamp=" + UnityEngine.Random.Range(Int32.MinValue, Int32.MaxValue); // Add random stamp, so remote file is definitely loaded from cdn
            mRemoteConfigFileLoader.LoadText(remoteConfigFilePath, remoteLoadResult =>
                                                                 {
                                                                     if (String.IsNullOrEmpty(remoteLoadResult.Value))
                                                                     {
                                                                         Logger.Error("DefaultConfigurationLoader.LoadRemoteConfig(): DefaultConfigurationLoader.LoadRemoteConfig(): Remote config file at path {0} is not available or empty", remoteConfigFilePath);
                                                                         callback.Invoke();
                                                                         return;
                                                                     }
                                                                     // The stamped URL, not the plain path, is used as
                                                                     // the logging context.
                                                                     ReplaceBaseConfiguration(remoteLoadResult.Value, remoteConfigFilePath);
                                                                     callback();
                                                                 });
        }

        /// <summary>
        /// Merges another XML document into the current one with XmlDocumentResolver. Every
        /// replaced key and value is logged under the given context. A document that is no XML
        /// is logged and skipped, and the current one stays.
        /// </summary>
        private void ReplaceBaseConfiguration(string otherBaseConfigurationSerialized, string context)
        {
            var otherBaseConfiguration = new XmlDocument();
            try
            {
                otherBaseConfiguration.LoadXml(otherBaseConfigurationSerialized);
            }
            catch (XmlException e)
            {
                Logger.Error("DefaultConfigurationLoader.ReplaceBaseConfiguration(): Config file at path {0} is no XML: {1}", context, e.Message);
                return;
            }

            // A new resolver per merge, so the logged Replacements come from this merge's resolver
            // alone.
            var documentResolver = new XmlDocumentResolver();
            mBaseConfiguration = documentResolver.Replace(mBaseConfiguration, otherBaseConfiguration);
            // Each replacement is logged on its own line as key = 'value', for example
            // "Server.Port = '8080'".
            Logger.Info("Config replacements from {0}:\n{1}", context, string.Join(Environment.NewLine, documentResolver.Replacements.Select(kvp => String.Format("{0} = '{1}'", kvp.Key, kvp.Value)).ToArray()));
        }
    }
}
