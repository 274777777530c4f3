/*
 * Holds the gameplay settings category. It has autosave and character-focus toggles, voice and
 * text language choices, and a controller-or-mouse choice limited to the Windows editor and
 * player. Each entry is built with a default value and name and tooltip localisation keys. The
 * list of installed voice languages is filled at runtime and kept out of serialisation. The
 * autosave value is also exposed through IGameplaySettings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.Settings
{
  [System.Serializable]
  public class GameplaySettings : ASettingsCategory, IGameplaySettings
  {
    [SettingsEntry]
    public SettingsEnabledEnumEntry EnableAutosave = new SettingsEnabledEnumEntry(SettingsEnabledDefinition.DefinitionType.Enabled, "Settings.Gameplay.EnableAutosave.Name", "Settings.Gameplay.EnableAutosave.Tooltip");

    [SettingsEntry]
    public SettingsEnabledEnumEntry AutoFocusCharacterOnSelect = new SettingsEnabledEnumEntry(SettingsEnabledDefinition.DefinitionType.Enabled, "Settings.Gameplay.AutoFocusCharacterOnSelect.Name", "Settings.Gameplay.AutoFocusCharacterOnSelect.Tooltip");

    public SettingsLanguageEntry VoiceLanguage = new SettingsLanguageEntry(LanguageDefinition.DefinitionType.English, "Settings.Gameplay.VoiceLanguage.Name", "Settings.Gameplay.VoiceLanguage.Tooltip");

    public SettingsLanguageEntry TextLanguage = new SettingsLanguageEntry(LanguageDefinition.DefinitionType.English, "Settings.Gameplay.TextLanguage.Name", "Settings.Gameplay.TextLanguage.Tooltip");

    [SettingsEntry]
    public ControllerEnabledEntry ControllerEnabled = new ControllerEnabledEntry(ControllerEnabledDefinition.DefinitionType.Mouse, "Settings.Gameplay.EnableController.Name", "Settings.Gameplay.EnableController.Tooltip", RuntimePlatform.WindowsEditor, RuntimePlatform.WindowsPlayer);

    /// <summary>
    /// Marked NonSerialized, so neither JSON saves nor Unity's Instantiate carry it. SettingsSystem
    /// fills it from its sound-bank scan and copies it by hand after each instantiation or load.
    /// </summary>
    [System.NonSerialized]
    public List<LanguageDefinition.Entry> AvailableVoiceLanguages = new List<LanguageDefinition.Entry>();

    /// <summary>
    /// The category's localisation key becomes its display name.
    /// </summary>
    public GameplaySettings(string categoryLoca)
    {
      SettingName = categoryLoca;
    }

    /// <summary>
    /// Explicit interface member that returns the entry's current Value rather than the entry
    /// object.
    /// </summary>
    SettingsEnabledDefinition.DefinitionType IGameplaySettings.EnableAutosave => EnableAutosave.Value;
  }
}
