/*
 * Supplies a replaceable localization service whose default does no translation: text comes back
 * as its key, and loading or adding translations has no effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENSAREN.Core.Compatibility.Utilities;

namespace Dalvevio.RENSAREN.ServerClientCommons
{
    public static class CommonsLocalizationManager
    {
        /// <summary>
        /// Public and writable, so a real manager can be assigned in place of the default.
        /// </summary>
        public static global::RENSAREN.Core.Compatibility.Utilities.ILocalizationManager Instance = new DefaultLocalizationManager();
    }

    internal class DefaultLocalizationManager : global::RENSAREN.Core.Compatibility.Utilities.ILocalizationManager
    {
        /// <summary>
        /// Returns the key unchanged; the parameters are not inserted.
        /// </summary>
        public string TranslateText(string key, params object[] parameters)
        {
            return key;
        }

        public void LoadData(IEnumerable<KeyValuePair<string, string>> data, string language)
        {
        }

        public bool HasTranslationFor(string key)
        {
            // Always false, matching that no data is ever stored.
            return false;
        }

        public void AddTranslation(string key, string translation)
        {
        }

        public IEnumerator LoadLipSyncFiles(string platformName)
        {
            // Returns null rather than an enumerator.
            return null;
        }

        public string Language
        {
            get;
            set;
        }

        public string VoiceLanguage
        {
            get;
            set;
        }

        public AssetBundle LipSyncFiles
        {
            get;
            set;
        }

        public bool ShowDebugString
        {
            get;
            set;
        }
    }
}
