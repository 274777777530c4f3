/*
 * Translates keys into text for the current Language with format parameters, keeps a separate
 * voice language, and loads translation pairs per language and lip-sync files as a Unity
 * AssetBundle.
 */
namespace RENSAREN.Core.Compatibility.Utilities
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public interface ILocalizationManager
    {
        string Language { get; set; }

        string VoiceLanguage { get; set; }
        AssetBundle LipSyncFiles { get; }
        bool ShowDebugString { get; set; }

        string TranslateText(string key, params object[] parameters);

        void LoadData(IEnumerable<KeyValuePair<string, string>> data, string language);
        bool HasTranslationFor(string key);
        void AddTranslation(string key, string translation);
        /// <summary>
        /// Returns an IEnumerator, so it can be run as a Unity coroutine over several frames.
        /// </summary>
        IEnumerator LoadLipSyncFiles(string platformName);
    }
}
