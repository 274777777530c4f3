/*
 * Loads translations from text files named after a language plus ".csv", through a remote file
 * loader, and returns a promise settled from the loader's callback. Load requests the current
 * language file first. If that fails, OnFileLoaded retries once with the default language file,
 * and a second failure sets a DataException on the promise. A loaded file is split into lines,
 * each line becomes a key/value pair, and pairs without a key are dropped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Interfaces.Localization;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.UnityCommons.Interfaces.Utilities;

namespace RENSAREN.Client.Localization
{
    public class RuntimeLocalizationLoader : ILocalizationLoader
    {
        private readonly ILocalizationChooser mLocalizationChooser;
        private readonly IRemoteFileLoader mRemoteFileLoader;

        public RuntimeLocalizationLoader(ILocalizationChooser localizationChooser, IRemoteFileLoader remoteFileLoader)
        {
            mLocalizationChooser = localizationChooser;
            mRemoteFileLoader = remoteFileLoader;
        }

        public IPromise<LocalizationData> Load()
        {
            Promise<LocalizationData> result = new Promise<LocalizationData>(false);
            mRemoteFileLoader.LoadText(CurrentLanguageFile, r => OnFileLoaded(mLocalizationChooser.CurrentLanguage, r, result, true));
            return result;
        }

        private void OnFileLoaded(string language, LoadResult<string> loadResult, Promise<LocalizationData> result, bool fallbackPossible)
        {
            if (loadResult.Succeeded)
            {
                IEnumerable<KeyValuePair<string, string>> vs = from row in loadResult.Value.Split('\n') select ExtractKeyValuePair(row);
                // Rows that did not split into exactly two parts come back as a default pair with
                // a null key, so this filter drops them along with rows whose key is empty.
                IEnumerable<KeyValuePair<string, string>> validParts = from kvp in vs where !String.IsNullOrEmpty(kvp.Key) select kvp;

                // The language passed in is the one whose file actually loaded, so after a
                // fallback the data carries the default language.
                result.Set(new LocalizationData(validParts, language));
            }
            else
            {
                // fallbackPossible is true only on the first attempt, so at most two files are
                // requested per Load.
                if (!fallbackPossible)
                {
                    Logger.Warning(loadResult.Error);
                    result.Set(new DataException(String.Format("No translation file {0} found for default language {1}", DefaultLanguageFile, mLocalizationChooser.DefaultLanguage)));
                }
                else
                {
                    Logger.Warning("No translations for current language {0} exist, falling back to default language {1}",
                                    mLocalizationChooser.CurrentLanguage, mLocalizationChooser.DefaultLanguage);
                    mRemoteFileLoader.LoadText(DefaultLanguageFile, r2 => OnFileLoaded(mLocalizationChooser.DefaultLanguage, r2, result, false));
                }
            }
        }

        private string DefaultLanguageFile
        {
            get { return mLocalizationChooser.DefaultLanguage + ".csv"; }
        }

        private string CurrentLanguageFile
        {
            get { return mLocalizationChooser.CurrentLanguage + ".csv"; }
        }

        private static KeyValuePair<string, string> ExtractKeyValuePair(string row)
        {
            string[] parts = row.TrimEnd('\r', '\n').Split(';');
            if (parts.Length != 2)
            {
                return new KeyValuePair<string, string>();
            }

            // The two-character sequence backslash-n becomes a real line break, and
            // backslash-quote becomes a quote. For example, the row greeting;Hello\nWorld yields
            // key greeting and a two-line value. A row with an extra semicolon was already
            // rejected above.
            return new KeyValuePair<string, string>(parts[0], parts[1].Replace(@"\n", "\n").Replace(@"\""", "\""));
        }
    }
}
