/*
 * Loads editor translations for the language stored under a PlayerPrefs key, from a
 * semicolon-separated file in the streaming assets folder. Load completes its promise before
 * returning it. Without the key it yields empty data for the language "Undefined".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dalvevio.Core.Compatibility.Promises;
using UnityEngine;

namespace Dalvevio.Unity.LocalizationManagment
{
    public class EditorLocalizationLoader : ILocalizationLoader
    {
        public static readonly EditorLocalizationLoader Instance = new EditorLocalizationLoader();

        private EditorLocalizationLoader()
        {
        }

        public IPromise<LocalizationData> Load()
        {
            Promise<LocalizationData> promise = new Promise<LocalizationData>(false);

            LocalizationData locData  = PlayerPrefs.HasKey("CurrentEditorLanguage")
                ? LoadCurrentEditorLocalization()
                : new LocalizationData(new KeyValuePair<string, string>[0], "Undefined");

            promise.Set(locData);
            return promise;
        }

        private LocalizationData LoadCurrentEditorLocalization()
        {
            // Example: language "de" gives streamingAssetsPath + "/localization/de.csv". A missing
            // file makes StreamReader throw out of Load.
            string dumpPath = Application.streamingAssetsPath + "/localization/" + PlayerPrefs.GetString("CurrentEditorLanguage") + ".csv";

            using (StreamReader sr = new StreamReader(dumpPath))
            {
                string fileContent = sr.ReadToEnd();

                // The query is lazy; it runs over the already-read string only when Translations
                // is enumerated.
                return new LocalizationData(fileContent.Split('\n').Select(ExtractKeyValuePair).Where(kvp => !String.IsNullOrEmpty(kvp.Key)), PlayerPrefs.GetString("CurrentEditorLanguage"));
            }
        }

        private static KeyValuePair<string, string> ExtractKeyValuePair(string row)
        {
            string[] tokens = row.Split(';');
            // Rows that don't split into exactly two tokens, including any value with another ';',
            // get a default pair whose null key the filter in LoadCurrentEditorLocalization drops.
            if (tokens.Length != 2)
            {
                return new KeyValuePair<string, string>();
            }

            // Escaped "\n" and "\"" sequences in the value become a real newline and a quote.
            return new KeyValuePair<string, string>(tokens[0], tokens[1].Replace("\\n", "\n").Replace("\\\"", "\""));
        }
    }
}
