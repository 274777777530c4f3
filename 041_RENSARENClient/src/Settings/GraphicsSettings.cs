/*
 * Holds the graphics settings category. Depth of field and bloom are on/off toggles with no
 * platform list. Shadow quality, anti-aliasing mode and fast anti-aliasing quality are limited to
 * the Windows player and editor. SettingsSystem.ApplySettingsOnLevelStart reads these values and
 * pushes them to the main camera's post-processing.
 */
using UnityEngine;

namespace RENSAREN.Client.Settings
{
  [System.Serializable]
  public class GraphicsSettings : ASettingsCategory
  {
    [SettingsEntry]
    public SettingsEnabledEnumEntry EnableDepthOfField = new SettingsEnabledEnumEntry(SettingsEnabledDefinition.DefinitionType.Enabled, "Settings.Graphics.EnableDepthOfField.Name", "Settings.Graphics.EnableDepthOfField.Tooltip");

    [SettingsEntry]
    public SettingsEnabledEnumEntry EnableBloom = new SettingsEnabledEnumEntry(SettingsEnabledDefinition.DefinitionType.Enabled, "Settings.Graphics.EnableBloom.Name", "Settings.Graphics.EnableBloom.Tooltip");

    [SettingsEntry]
    public SettingsQualityLevelEntry ShadowQuality = new SettingsQualityLevelEntry(SettingsQualityDefinition.DefinitionType.High, "Settings.Graphics.ShadowQuality.Name", "Settings.Graphics.ShadowQuality.Tooltip", RuntimePlatform.WindowsPlayer, RuntimePlatform.WindowsEditor);

    /// <summary>
    /// Defaults to Temporal. ApplySettingsOnLevelStart turns the post-processing anti-aliasing off
    /// only for the Off value.
    /// </summary>
    [SettingsEntry]
    public SettingsAntialiasingEntry AntiAliasing = new SettingsAntialiasingEntry(AntiAliasingDefinition.DefinitionType.Temporal, "Settings.Graphics.AntiAliasing.Name", "Settings.Graphics.AntiAliasing.Tooltip", RuntimePlatform.WindowsPlayer, RuntimePlatform.WindowsEditor);

    /// <summary>
    /// Read only as a number (Low 0, Medium 1, High 2) and passed as the quality to
    /// SetAntiAliasing.
    /// </summary>
    [SettingsEntry]
    public SettingsQualityLevelEntry FastAntiAliasingQuality = new SettingsQualityLevelEntry(SettingsQualityDefinition.DefinitionType.High, "Settings.Graphics.FastAntiAliasingQuality.Name", "Settings.Graphics.FastAntiAliasingQuality.Tooltip", RuntimePlatform.WindowsPlayer, RuntimePlatform.WindowsEditor);

    public GraphicsSettings(string categoryLoca)
    {
      SettingName = categoryLoca;
    }
  }
}
