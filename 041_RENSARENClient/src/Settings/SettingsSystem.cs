/*
 * Owns the live settings object and a per-platform default copy. The constructor creates an empty
 * settings instance and scans the sound banks for installed voice languages. Load then reads the
 * default asset from Resources, reads the saved JSON through savegame storage, and falls back to a
 * copy of the defaults when no file exists or deserialisation fails. The voice-language list is
 * not serialised, so every path copies it across by hand. Save writes compressed JSON, and
 * ApplySettingsOnLevelStart pushes graphics values to the main camera when a mission is ready.
 */
using System;
using System.IO;
using System.Linq;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Events;
using Dalvevio.Platform;
using FullSerializer;
using RENSAREN.Client.Mission;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client.Settings
{
  public class SettingsSystem
      : ISettingsSystem, IDisposable, IEventListener<ClientMissionReadyEvent>
  {
    private readonly ISavegameStorage mSavegameStorage;

    private readonly IPlatform mPlatform;

    /// <summary>
    /// Stays null until LoadDefault finds the platform's asset, so DefaultSettings is null before
    /// Load.
    /// </summary>
    private SettingsScriptableObject mDefaultSettings;

    /// <summary>
    /// Created in the constructor so the voice scan has somewhere to store its list before Load
    /// runs.
    /// </summary>
    private SettingsScriptableObject mSettings;

    private const string DEFAULT_SETTINGS_PATH = "DefaultSettings";

    private const string SETTINGS_DATA_PATH = "Settings";

    private const string SETTINGS_DATA_PATH_EXTENSION = "json";

    public SettingsSystem(ISavegameStorage savegameStorage, IPlatform platform)
    {
      mSavegameStorage = savegameStorage;
      mPlatform = platform;
      mSettings = ScriptableObject.CreateInstance<SettingsScriptableObject>();
      // Must run before LoadDefault, which copies the scanned list from mSettings into the
      // defaults.
      ScanForValidVoiceLanguages();
    }

    private void ScanForValidVoiceLanguages()
    {
      Logger.Default.Info($"[{nameof(SettingsSystem)}] scan available voice languages...");
      var allLanguages = Enum.GetNames(typeof(LanguageDefinition.DefinitionType));
      string dataPath;
      // On a Windows player this resolves to the GeneratedSoundBanks/Windows folder under
      // streaming assets; each subfolder named like a LanguageDefinition member counts as an
      // installed voice language.
      dataPath = UrlFormatter.Combine(Application.streamingAssetsPath, "Audio/GeneratedSoundBanks/");
      dataPath = UrlFormatter.Combine(dataPath, GetPlatformPath());

      var languages = new System.Collections.Generic.List<LanguageDefinition.DefinitionType>();
      if (Directory.Exists(dataPath))
      {
        var folders = new DirectoryInfo(dataPath).GetDirectories();
        // For example, folders English, German and Shared give English and German. Contains
        // compares exactly, so a folder named german is skipped even though Enum.Parse itself
        // ignores case.
        languages = folders.Where(f => allLanguages.Contains(f.Name))
            .Select(f => (LanguageDefinition.DefinitionType)Enum.Parse(typeof(LanguageDefinition.DefinitionType), f.Name, true))
            .ToList();
      }

      // Reached when the folder is missing or holds no matching subfolder; the system language
      // then becomes the only voice language.
      if (languages.Count == 0)
      {
        var sysLanguage = Application.systemLanguage.ToString();
        // A system language with no member in the enum, for example Unknown or Dutch, gives
        // English, the default voice language, so the list is never empty.
        LanguageDefinition.DefinitionType sysLanguageType;
        if (!Enum.TryParse(sysLanguage, true, out sysLanguageType))
        {
          sysLanguageType = LanguageDefinition.DefinitionType.English;
        }
        languages.Add(sysLanguageType);
      }

      // Filtering Entries, not the scanned list, keeps the table's order and drops duplicates.
      var displayInstalledLanguges = LanguageDefinition.Entries.Where(e => languages.Contains(e.Type)).ToList();
      mSettings.GameplaySettings.AvailableVoiceLanguages = displayInstalledLanguges;

      Logger.Default.Info($"[{nameof(SettingsSystem)}] scan available voice languages finished...");
    }

    private string GetPlatformPath()
    {
      switch (Application.platform)
      {
        case RuntimePlatform.LinuxPlayer:
        case RuntimePlatform.LinuxEditor:
          return "Linux";
        case RuntimePlatform.WindowsPlayer:
        case RuntimePlatform.WindowsEditor:
          return "Windows";
        case RuntimePlatform.OSXEditor:
        case RuntimePlatform.OSXPlayer:
          // macOS editor and player read the iOS sound-bank folder.
          return "iOS";
        case RuntimePlatform.XboxOne:
          return "XBoxOne";
        case RuntimePlatform.PS4:
          return "PS4";
        default:
          // On any unlisted platform the scan looks in an Undefined folder and, if nothing matches
          // there, falls back to the system language.
          return "Undefined";
      }
    }

    public void Dispose()
    {
    }

    public SettingsScriptableObject Settings => mSettings;

    public SettingsScriptableObject DefaultSettings => mDefaultSettings;

    /// <summary>
    /// Works asynchronously when a saved file exists. Callers must wait for settingsLoaded, which
    /// is invoked once on every path, before trusting Settings.
    /// </summary>
    public void Load(Action settingsLoaded)
    {
      Logger.Default.Info($"[{nameof(SettingsSystem)}] start loading Settings...");
      // Runs first so that every branch below can copy from mDefaultSettings.
      LoadDefault();
      Logger.Default.Info($"[{nameof(SettingsSystem)}] default Settings loaded...");

      if (!mSavegameStorage.Exists(SETTINGS_DATA_PATH, SETTINGS_DATA_PATH_EXTENSION))
      {
        // Instantiate gives a separate copy, so edits never reach the defaults. It skips the
        // NonSerialized voice list, which the next line copies.
        mSettings = UnityEngine.Object.Instantiate(mDefaultSettings);
        mSettings.GameplaySettings.AvailableVoiceLanguages = mDefaultSettings.GameplaySettings.AvailableVoiceLanguages;
        // True forces the window mode to match the current Screen.fullScreen state.
        SetUsedSettings(true);
        settingsLoaded?.Invoke();
        return;
      }

      Logger.Default.Info($"[{nameof(SettingsSystem)}] load Settings...");
      bool settingsLoadError = false;
      mSavegameStorage.Read(SETTINGS_DATA_PATH, SETTINGS_DATA_PATH_EXTENSION, StorageOperationFlags.Json).Then(delegate (Dalvevio.Core.Compatibility.Promises.IPromise<Stream> promise)
      {
        Logger.Default.Info($"[{nameof(SettingsSystem)}] load Settings done");
        using (var stream = promise.Value)
        {
          using (var reader = new StreamReader(stream))
          {
            Logger.Default.Info($"[{nameof(SettingsSystem)}] parsing Settings..");
            fsData fsData;
            fsResult result = fsJsonParser.Parse(reader.ReadToEnd(), out fsData);
            if (result.Succeeded)
            {
              // Passes the existing mSettings by ref so the deserializer fills that instance with
              // the stored values.
              fsResult result2 = new fsSerializer().TryDeserialize(fsData, ref mSettings);
              if (result2.Failed)
              {
                // A parse that succeeds but does not deserialise resets everything to a copy of
                // the defaults and keeps the scanned voice list.
                mSettings = UnityEngine.Object.Instantiate(mDefaultSettings);
                mSettings.GameplaySettings.AvailableVoiceLanguages = mDefaultSettings.GameplaySettings.AvailableVoiceLanguages;
                Logger.Default.Info($"[{nameof(SettingsSystem)}] parsing Settings failed");
                mPlatform.ShowNotification(PlatformError.SavegameError);
                settingsLoadError = true;
              }
            }
            else
            {
              mPlatform.ShowNotification(PlatformError.SavegameError);
              settingsLoadError = true;
            }
            Logger.Default.Info($"[{nameof(SettingsSystem)}] parsing Settings done");
            // False keeps the stored window mode unless its entry is not valid for this platform
            // and hardware.
            SetUsedSettings(false);
          }
        }
        // After deletion the next Load finds no file and takes the defaults branch.
        if (settingsLoadError)
        {
          // for now we throw away settings, if file is corrupted.
          mSavegameStorage.Delete(SETTINGS_DATA_PATH, SETTINGS_DATA_PATH_EXTENSION);
        }
        settingsLoaded?.Invoke();
      }).OnError(delegate
      {
        Logger.Default.Warning($"[{nameof(SettingsSystem)}] Cannot load settings.");
        mPlatform.ShowNotification(PlatformError.SavegameError);
        mSavegameStorage.Delete(SETTINGS_DATA_PATH, SETTINGS_DATA_PATH_EXTENSION);
        mSettings.GameplaySettings.AvailableVoiceLanguages = mDefaultSettings.GameplaySettings.AvailableVoiceLanguages;
        SetUsedSettings(true);
        settingsLoaded?.Invoke();
      });
    }

    /// <summary>
    /// With true, or when the window mode entry fails IsValidForPlatform, the value becomes
    /// Fullscreen if Screen.fullScreen is set and Windowed otherwise. Otherwise the loaded value
    /// stays.
    /// </summary>
    private void SetUsedSettings(bool loadedDefaultSettings)
    {
      if (loadedDefaultSettings || !IsValidForPlatform(mSettings.VideoSettings.WindowMode.ValidPlatforms, mSettings.VideoSettings.WindowMode.ValidHardwareversion))
      {
        mSettings.VideoSettings.WindowMode.Value = Screen.fullScreen ? WindowModeDefinition.DefinitionType.Fullscreen : WindowModeDefinition.DefinitionType.Windowed;
      }
    }

    private void LoadDefault()
    {
      string defaultSettingsPath;
      // Only PS4 and Xbox One have their own asset; Linux and macOS also load the Windows one.
      switch (Application.platform)
      {
        case RuntimePlatform.PS4:
          defaultSettingsPath = "DefaultSettings_PS4";
          break;
        case RuntimePlatform.XboxOne:
          defaultSettingsPath = "DefaultSettings_XboxOne";
          break;
        default:
          defaultSettingsPath = "DefaultSettings_Windows";
          break;
      }
      var defaultSettingsFromFile = Resources.Load<SettingsScriptableObject>(defaultSettingsPath);
      if (defaultSettingsFromFile == null)
      {
        Logger.Default.Error($"{nameof(SettingsSystem)}: No Default Settings found at {DEFAULT_SETTINGS_PATH}");
        // Returns without touching mDefaultSettings, so it keeps its previous value, null on a
        // first load.
        return;
      }
      Logger.Debug.Info($"{nameof(SettingsSystem)}: {defaultSettingsPath} settings loaded.");
      // A copy, so later edits do not change the asset held by Resources.
      mDefaultSettings = UnityEngine.Object.Instantiate(defaultSettingsFromFile);
      // The stored resolution is always replaced by the screen's current one, so the asset's value
      // is never used.
      mDefaultSettings.VideoSettings.Resolution.Value = Screen.currentResolution;
      // Copies the list the constructor's scan put into mSettings; the copy made by Instantiate
      // does not carry it.
      mDefaultSettings.GameplaySettings.AvailableVoiceLanguages = mSettings.GameplaySettings.AvailableVoiceLanguages;
    }

    public void Save()
    {
      Logger.Default.Info($"[{nameof(SettingsSystem)}] start saving Settings...");
      string extension = SETTINGS_DATA_PATH_EXTENSION;
      using (var stream = new MemoryStream())
      {
        using (var writer = new StreamWriter(stream))
        {
          SettingsScriptableObject settings = mSettings;
          fsData data;
          fsResult result = new fsSerializer().TrySerialize(settings, out data);
          if (result.Succeeded)
          {
            fsJsonPrinter.CompressedJson(data, writer);
          }
          else
          {
            Logger.Default.Error($"{nameof(SettingsSystem)}.{nameof(Save)}: Error writing SettingsData {result.FormattedMessages}");
          }
          // Pushes the writer's buffered JSON into the MemoryStream before the stream is handed to
          // storage.
          writer.Flush();
          // Path and CustomExtension equal SETTINGS_DATA_PATH and SETTINGS_DATA_PATH_EXTENSION,
          // which Load passes to Exists and Read.
          var param = new StorageParams
          {
            Path = "Settings",
            CustomExtension = extension,
            Title = "Settings",
            SubTitle = "Settings",
            Detail = string.Empty
          };
          // On a failed write the file is deleted and a savegame error is shown, so the next Load
          // starts from the defaults.
          mSavegameStorage.Write(param, stream, StorageOperationFlags.Json).OnError(delegate
          {
            Logger.Default.Warning($"[{nameof(SettingsSystem)}] Cannot write settings.");
            mPlatform.ShowNotification(PlatformError.SavegameError);
            mSavegameStorage.Delete(param.Path, param.CustomExtension);
          });
          return;
        }
      }
    }

    public void ApplySettingsOnLevelStart()
    {
      // Does nothing when there is no object tagged MainCamera or it lacks an
      // IPostProcessingAccess component.
      var mainCameraObject = GameObject.FindGameObjectWithTag("MainCamera");

      if (mainCameraObject == null)
      {
        return;
      }

      var postProcessingAccess = mainCameraObject.GetComponent<IPostProcessingAccess>();
      if (postProcessingAccess == null)
      {
        return;
      }

      postProcessingAccess.EnableDepthOfField(mSettings.GraphicsSettings.EnableDepthOfField.Value == SettingsEnabledDefinition.DefinitionType.Enabled);
      postProcessingAccess.EnableBloom(mSettings.GraphicsSettings.EnableBloom.Value == SettingsEnabledDefinition.DefinitionType.Enabled);
      // On consoles this is always true. Elsewhere Fast gives false, and Temporal or Off give
      // true.
      bool enableFXAA = Application.isConsolePlatform ? true : mSettings.GraphicsSettings.AntiAliasing.Value == AntiAliasingDefinition.DefinitionType.Fast ? false : true;
      // For example, High casts to 2, and 2 is passed as the FXAA quality.
      int fxaaQuality = (int)mSettings.GraphicsSettings.FastAntiAliasingQuality.Value;
      // The method is given as a number: 1 for FXAA, 0 for the other anti-aliasing.
      postProcessingAccess.SetAntiAliasing(mSettings.GraphicsSettings.AntiAliasing.Value != AntiAliasingDefinition.DefinitionType.Off, enableFXAA ? 1 : 0, fxaaQuality);

      // The gamma correction value is passed unchanged as the LUT contribution.
      postProcessingAccess.SetLUTContribution(mSettings.VideoSettings.GammaCorrection.Value);
    }

    /// <summary>
    /// Valid when the list is empty or null. Otherwise the current platform must be in the list,
    /// and the hardware must either be Default or match the device's hardware version.
    /// </summary>
    public bool IsValidForPlatform(RuntimePlatform[] validPlatforms, HardwareVersion hardware)
    {
      if (validPlatforms == null || validPlatforms.Length == 0)
      {
        return true;
      }
      // Example: an XboxResolutionEnumEntry listing XboxOne on a device whose GetHardwareVersion
      // is not XboxOneX fails this check and the Default check below, so it returns false.
      if (validPlatforms.Contains(Application.platform) && hardware == mPlatform.GetHardwareVersion())
      {
        return true;
      }
      if (hardware == HardwareVersion.Default && validPlatforms.Contains(Application.platform))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Each ClientMissionReadyEvent reapplies the graphics settings to the camera of the level just
    /// started.
    /// </summary>
    public void On(ClientMissionReadyEvent eventData)
    {
      ApplySettingsOnLevelStart();
    }
  }
}
