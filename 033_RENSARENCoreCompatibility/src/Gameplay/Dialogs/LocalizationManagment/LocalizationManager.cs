/*
 * Looks up translated strings by key and picks a voice language, which in turn selects a lip-sync
 * asset bundle. A process-wide instance backs the static helpers such as Translate and
 * HasTranslation. It is created lazily with a single placeholder entry, and callers can replace it
 * through the Instance setter or reset it with SetDefault. LoadData swaps in a whole new table and
 * sets the text and voice languages together, so LoadLipSyncFiles should run after it to pick the
 * matching bundle. Missing keys come back as the key itself, optionally wrapped in a magenta color
 * tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Utilities;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment
{
  public class LocalizationManager : ILocalizationManager
  {
    /// <summary>
    /// Shared instance behind the static helpers; it stays null until it is first read or
    /// SetDefault runs.
    /// </summary>
    private static ILocalizationManager sInstance;
    private Dictionary<string, string> mTranslations;

    public static ILocalizationManager Instance
    {
      get
      {
        // Setting Instance to null makes the next read build a fresh placeholder manager.
        if (sInstance == null)
          sInstance = CreateLocalizationManager();
        return sInstance;
      }
      set
      {
        sInstance = value;
      }
    }

    /// <summary>
    /// Each read builds a new manager that holds only the ErrorOnLoad entry, with language
    /// "Undefined", so its voice language falls back to English.
    /// </summary>
    private static LocalizationManager RuntimeManager
    {
      get
      {
        return new LocalizationManager(new KeyValuePair<string, string>[1]
        {
          new KeyValuePair<string, string>("ErrorOnLoad", "Error loading translation data")
        }, "Undefined");
      }
    }

    /// <summary>
    /// Delegates to LoadData, so construction applies the same duplicate-key and voice-language
    /// rules as a later reload.
    /// </summary>
    public LocalizationManager(IEnumerable<KeyValuePair<string, string>> initialDictionary, string language)
    {
      this.LoadData(initialDictionary, language);
    }

    /// <summary>
    /// Gets or sets the current language in which client should be localized
    /// </summary>
    /// <value>The language.</value>
    public string Language { get; set; }

    /// <summary>
    /// The voice language ( displayed next to voice files )
    /// </summary>
    /// <value>The voice language.</value>
    public string VoiceLanguage { get; set; }

    /// <summary>
    /// The lip sync asset bundle loaded for the current voice language
    /// </summary>
    public AssetBundle LipSyncFiles { get; private set; }

    /// <summary>
    /// Adds to the current table only. Dictionary.Add throws ArgumentException for a key that is
    /// already present, whereas LoadData skips duplicates. A later LoadData discards keys added
    /// here.
    /// </summary>
    public void AddTranslation(string key, string translation)
    {
      this.mTranslations.Add(key, translation);
    }

    public bool ShowDebugString { get; set; }

    /// <summary>
    /// An unknown key is returned as is, wrapped in magenta when ShowDebugString is on, and a null
    /// key gives a magenta "null". A stored translation is used as a composite format string, so
    /// "Level {0}" with the parameter 3 gives "Level 3".
    /// </summary>
    [StringFormatMethod("message")]
    public string TranslateText(string key, params object[] parameters)
    {
      try
      {
        if (key == null)
          return "<color=#FF00FF>null</color>";
        if (!this.HasTranslationFor(key))
          return this.ShowDebugString ? string.Format("<color=#FF00FF>{0}</color>", key) : key;
        // A format error, such as fewer parameters than placeholders, lands in the catch below.
        return string.Format(this.mTranslations[key], parameters);
      }
      catch (Exception ex)
      {
        // This log line calls ToString on each non-null parameter and writes "null" for a null
        // parameter or a null parameter array.
        Logger.Default.Error(string.Format("Error translating '{0}' with {1} parameters '{2}':\n{3}", key, parameters == null ? 0 : parameters.Length, string.Join("','", (parameters ?? new object[0]).Select<object, string>(p => p == null ? "null" : p.ToString()).ToArray<string>()), ex));
        // After logging, the key is returned in magenta whatever ShowDebugString says.
        return string.Format("<color=#FF00FF>{0}</color>", key);
      }
    }

    /// <summary>
    /// Builds a fresh table and replaces the old one wholesale, so keys from an earlier load or
    /// from AddTranslation do not survive.
    /// </summary>
    public void LoadData(IEnumerable<KeyValuePair<string, string>> data, string language)
    {
      // The comparer given here decides which keys count as the same key, and so which entries are
      // treated as duplicates.
      Dictionary<string, string> translations = new Dictionary<string, string>((IEqualityComparer<string>) new AotCompatibleComparer<string>());
      foreach (KeyValuePair<string, string> entry in data)
      {
        // For a repeated key the first value wins, and later values are only reported to the debug
        // logger, which is a NullLogger unless it has been replaced.
        if (translations.ContainsKey(entry.Key))
        {
          Logger.Debug.Info("KEY ALREADY PRESENT: " + entry.Key);
        }
        else
        {
          translations.Add(entry.Key, entry.Value);
        }
      }
      // Table and language are assigned only after the loop, so an exception while enumerating
      // data leaves the previous table and language in place.
      this.mTranslations = translations;
      this.Language = language;
      // Only four languages have their own voice, and every other value, including "Undefined",
      // maps to English. The match is case-sensitive, so "german" also gets English.
      switch (language)
      {
        case "German":
          this.VoiceLanguage = "German";
          break;
        case "Spanish":
          this.VoiceLanguage = "Spanish";
          break;
        case "Russian":
          this.VoiceLanguage = "Russian";
          break;
        case "Polish":
          this.VoiceLanguage = "Polish";
          break;
        default:
          this.VoiceLanguage = "English";
          break;
      }
    }

    /// <summary>
    /// Coroutine that the caller must drive, for example with Unity's StartCoroutine, so the load
    /// can complete across frames. For "Undefined" nothing is loaded and LipSyncFiles keeps its
    /// previous value.
    /// </summary>
    public IEnumerator LoadLipSyncFiles(string platform)
    {
      if (platform != "Undefined")
      {
        if (platform == "Steam") // Windows uses Steam platform id programmatically, so reassign Steam identifier to Windows.
          platform = "Windows";
        // Example: the platform "Steam" with the voice German gives the path
        // <streamingAssetsPath>/LipSync/Windows/LipSync_German.
        string assetBundleName = string.Format("LipSync_{0}", this.VoiceLanguage);
        string assetBundlePath = Application.streamingAssetsPath + string.Format("/LipSync/{0}/{1}", platform, assetBundleName);
        AssetBundleCreateRequest bundleLoadRequest = AssetBundle.LoadFromFileAsync(assetBundlePath);
        // Yielding the request suspends the coroutine until the asynchronous load finishes.
        yield return bundleLoadRequest;
        // A missing bundle leaves null here, which overwrites any previously loaded bundle, and
        // the failure is only logged.
        this.LipSyncFiles = bundleLoadRequest.assetBundle;
        if (this.LipSyncFiles == null)
          Logger.Default.Error(string.Format("Lipsync asset bundle couldn't be found at {0}.", assetBundlePath));
      }
    }

    /// <summary>
    /// A null key or a missing table gives false instead of throwing; TranslateText relies on this
    /// for its fallback.
    /// </summary>
    public bool HasTranslationFor(string key)
    {
      if (key == null)
        return false;
      if (this.mTranslations != null)
        return this.mTranslations.ContainsKey(key);
      return false;
    }

    private static LocalizationManager CreateLocalizationManager()
    {
      return LocalizationManager.RuntimeManager;
    }

    /// <summary>
    /// Replaces whatever instance is installed, including one set through Instance, with a new
    /// placeholder manager.
    /// </summary>
    public static void SetDefault()
    {
      LocalizationManager.sInstance = LocalizationManager.CreateLocalizationManager();
    }

    /// <summary>
    /// Every static helper goes through Instance, so the first use creates the placeholder manager.
    /// </summary>
    public static string Translate(string key, params object[] parameters)
    {
      return LocalizationManager.Instance.TranslateText(key, parameters);
    }

    public static bool HasTranslation(string key)
    {
      return LocalizationManager.Instance.HasTranslationFor(key);
    }

    /// <summary>
    /// Unlike Translate, an unknown key is returned unchanged, without the magenta tag, even when
    /// ShowDebugString is on.
    /// </summary>
    public static string TranslateIfHasTranslation(string locaText, params object[] parameters)
    {
      if (!LocalizationManager.HasTranslation(locaText))
        return locaText;
      return LocalizationManager.Translate(locaText, parameters);
    }

    /// <summary>
    /// Appends a ".Title" to the specified base localization identifier.
    /// </summary>
    /// <param name="baseLocaId">The base localization identifier.</param>
    /// <returns></returns>
    public static string ToTitleId(string baseLocaId)
    {
      return LocalizationManager.LocaExt(baseLocaId, "Title");
    }

    /// <summary>
    /// Appends a ".Text" to the specified base localization identifier.
    /// </summary>
    /// <param name="baseLocaId">The base localization identifier.</param>
    /// <returns></returns>
    public static string ToTextId(string baseLocaId)
    {
      return LocalizationManager.LocaExt(baseLocaId, "Text");
    }

    /// <summary>
    /// Appends a ".Tooltip" to the specified base localization identifier.
    /// </summary>
    /// <param name="baseLocaId">The base localization identifier.</param>
    /// <returns></returns>
    public static string ToTooltipId(string baseLocaId)
    {
      return LocalizationManager.LocaExt(baseLocaId, "Tooltip");
    }

    /// <summary>
    /// Plain concatenation: "Quest.Intro" becomes "Quest.Intro.Title", and a null base yields
    /// ".Title".
    /// </summary>
    private static string LocaExt(string baseLocaId, string locaExt)
    {
      return baseLocaId + "." + locaExt;
    }
  }
}
