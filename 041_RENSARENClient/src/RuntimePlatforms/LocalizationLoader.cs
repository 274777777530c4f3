/*
 * Loads one language's translations from a file named after that language, with one pipe-separated
 * key and value per line, and turns them into LocalizationData. Load starts the text read and
 * returns a promise at once. OnFileLoaded later either fills the promise with the parsed pairs or
 * sets an exception when the read failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.RuntimePlatforms
{
    public class LocalizationLoader : ILocalizationLoader
    {
        private readonly string mLanguage;
        private readonly string mRelativePath;
        private readonly IResourceLoader mRemoteFileLoader;
        /// <summary>
        /// For language "de" this gives "de.csv".
        /// </summary>
        private string CurrentLanguageFile { get { return mLanguage + ".csv"; } }

        public LocalizationLoader(string language, IResourceLoader remoteFileLoader, string relativePath)
        {
            mLanguage = language;
            mRemoteFileLoader = remoteFileLoader;
            mRelativePath = relativePath;
        }

        public IPromise<LocalizationData> Load()
        {
            var promise = new Promise<LocalizationData>(false);
            string folderPath = UrlFormatter.Combine(mRelativePath, CurrentLanguageFile);
            Logger.Default.Info(string.Format("{0}.{1}(): {2}", "LocalizationLoader", "Load", folderPath));
            // The promise is captured in the lambda so the callback can complete the instance that
            // was returned to the caller.
            mRemoteFileLoader.LoadText(folderPath, (r) => OnFileLoaded(r, promise));
            return promise;
        }

        private void OnFileLoaded(LoadResult<string> loadResult, Promise<LocalizationData> result)
        {
            if (loadResult.Succeeded)
            {
                // Each line is parsed separately. Rows without exactly two fields come back as a
                // default pair with a null key, and the filter drops them together with rows whose
                // key is empty.
                IEnumerable<KeyValuePair<string, string>> translation = loadResult.Value.Split('\n').Select(ExtractKeyValuePair).Where(kvp => !string.IsNullOrEmpty(kvp.Key));
                result.Set(new LocalizationData(translation));
            }
            else
            {
                Logger.Default.Warning(loadResult.Error);
                // The loader's own error is only logged; the promise receives a generic exception
                // that names the language.
                result.Set(new Exception(string.Format("No translation file found for  language {0}", mLanguage)));
            }
        }

        private static KeyValuePair<string, string> ExtractKeyValuePair(string row)
        {
            // The trim strips a trailing \r from CRLF files. Example: greeting|Hello\nWorld gives
            // key "greeting" and a value with a real line break, and a|b|c has three fields and is
            // skipped.
            string[] words = row.TrimEnd('\r', '\n').Split('|');
            if (words.Length != 2)
            {
                return default(KeyValuePair<string, string>);
            }
            // Escaped sequences in the value are unescaped: a literal backslash-n becomes a
            // newline and backslash-quote becomes a plain quote.
            return new KeyValuePair<string, string>(words[0], words[1].Replace(@"\n", "\n").Replace("\\\"", "\""));
        }
    }
}
