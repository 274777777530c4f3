using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Logging;

namespace Dalvevio.Unity.LocalizationManagment
{
    public class LocalizationManager : ILocalizationManager
    {
        private static ILocalizationManager sInstance;

        public static ILocalizationManager Instance
        {
            get { return sInstance ?? (sInstance = CreateLocalizationManager()); }
            set { sInstance = value; }
        }

        public string Language { get; private set; }
        
        private Dictionary<string, string> mTranslations;

        private static LocalizationManager CreateLocalizationManager()
        {
#if UNITY_EDITOR
            return EditorManager;
#else
            return RuntimeManager;
#endif
        }
        
        private static LocalizationManager EditorManager
        {
            get
            {
                var locData = EditorLocalizationLoader.Instance.Load().Value;
                return new LocalizationManager(locData.Translations, locData.Language);
            }
        }

        private static LocalizationManager RuntimeManager
        {
            get { return new LocalizationManager(new[] { new KeyValuePair<string, string>("ErrorOnLoad", "Error loading translation data") }, "Undefined"); }
        }

        public LocalizationManager(IEnumerable<KeyValuePair<string, string>> initialDictionary, string language)
        {
            LoadData(initialDictionary, language);
        }

        public void AddTranslation(string key, string translation)
        {
            mTranslations.Add(key, translation);
        }

        public string TranslateText(string key, params object[] parameters)
        {
            try
            {
                if (key == null)
                {
                    return "null";
                }

                if (!mTranslations.ContainsKey(key))
                {
                    return string.Format("[FF00FF]${0}[-]", key);
                }

                return string.Format(mTranslations[key], parameters);
            }
            catch (System.Exception e)
            {
                Logger.Error(e.ToString());
                return string.Format("[FF00FF]${0}[-]", key);
            }
        }

        public void LoadData(IEnumerable<KeyValuePair<string, string>> data, string language)
        {
            mTranslations = data.ToDictionary(kvp => kvp.Key, kvp => kvp.Value, new AotCompatibleComparer<string>());
            Language = language;
        }

        public bool HasTranslationFor(string key)
        {
            return mTranslations.Keys.ContainsAotCompatible(key);
        }

        [Conditional("VERBOSE")]
        private static void LogWarning(string message, params object[] parameters)
        {
            Logger.Warning(string.Format("LocalizationManager.cs:{0}", message), parameters);
        }
    }
}
