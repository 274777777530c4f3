/*
 * Defines the generic settings entry and its typed variants. Each entry holds a public Value plus
 * read-only name and tooltip localisation keys, allowed platforms and a hardware version. The
 * subclasses only fix the value type and pass HardwareVersion.Default, except the Xbox resolution
 * entry. SettingsSystem.IsValidForPlatform uses ValidPlatforms and ValidHardwareversion to decide
 * whether an entry applies on the running device.
 */
using Dalvevio.Platform;
using System;
using UnityEngine;

namespace RENSAREN.Client.Settings
{
  [Serializable]
  public abstract class ASettingsEntry<T>
  {
    /// <summary>
    /// The only member that changes at runtime. SettingsSystem reads and writes it, and it is what
    /// a load restores.
    /// </summary>
    public T Value;

    public string NameLocaId { get; }

    public string TooltipLocaId { get; }

    /// <summary>
    /// Set from the params argument, so a constructor call with no platforms yields an empty array,
    /// which counts as valid everywhere.
    /// </summary>
    public RuntimePlatform[] ValidPlatforms { get; }

    /// <summary>
    /// Checked together with ValidPlatforms. Default passes on any hardware of a listed platform.
    /// Any other value must equal the hardware version reported by the platform.
    /// </summary>
    public HardwareVersion ValidHardwareversion { get; }

    /// <summary>
    /// Set once here; the getter-only properties cannot be changed after construction.
    /// </summary>
    public ASettingsEntry(T value, string nameLoca, string tooltipLoca, HardwareVersion hardware, params RuntimePlatform[] platforms)
    {
      Value = value;
      NameLocaId = nameLoca;
      TooltipLocaId = tooltipLoca;
      ValidPlatforms = platforms;
      ValidHardwareversion = hardware;
    }
  }

  [Serializable]
  public class SettingsIntEntry : ASettingsEntry<int>
  {
    /// <summary>
    /// This and the typed entries below differ only in the type of Value; all of them pass
    /// HardwareVersion.Default.
    /// </summary>
    public SettingsIntEntry(int value, string nameLoca, string tooltipLoca, params RuntimePlatform[] platforms)
      : base(value, nameLoca, tooltipLoca, HardwareVersion.Default, platforms)
    {
    }
  }

  [Serializable]
  public class SettingsBoolEntry : ASettingsEntry<bool>
  {
    public SettingsBoolEntry(bool value, string nameLoca, string tooltipLoca, params RuntimePlatform[] platforms)
      : base(value, nameLoca, tooltipLoca, HardwareVersion.Default, platforms)
    {
    }
  }

  [Serializable]
  public class SettingsFloatEntry : ASettingsEntry<float>
  {
    public SettingsFloatEntry(float value, string nameLoca, string tooltipLoca, params RuntimePlatform[] platforms)
      : base(value, nameLoca, tooltipLoca, HardwareVersion.Default, platforms)
    {
    }
  }

  [Serializable]
  public class SettingsQualityLevelEntry : ASettingsEntry<SettingsQualityDefinition.DefinitionType>
  {
    public SettingsQualityLevelEntry(SettingsQualityDefinition.DefinitionType value, string nameLoca, string tooltipLoca, params RuntimePlatform[] platforms)
      : base(value, nameLoca, tooltipLoca, HardwareVersion.Default, platforms)
    {
    }
  }

  [Serializable]
  public class SettingsAntialiasingEntry : ASettingsEntry<AntiAliasingDefinition.DefinitionType>
  {
    public SettingsAntialiasingEntry(AntiAliasingDefinition.DefinitionType value, string nameLoca, string tooltipLoca, params RuntimePlatform[] platforms)
      : base(value, nameLoca, tooltipLoca, HardwareVersion.Default, platforms)
    {
    }
  }

  [Serializable]
  public class SettingsLanguageEntry : ASettingsEntry<LanguageDefinition.DefinitionType>
  {
    public SettingsLanguageEntry(LanguageDefinition.DefinitionType value, string nameLoca, string tooltipLoca, params RuntimePlatform[] platforms)
      : base(value, nameLoca, tooltipLoca, HardwareVersion.Default, platforms)
    {
    }
  }

  [Serializable]
  public class SettingsWindowModeEnumEntry : ASettingsEntry<WindowModeDefinition.DefinitionType>
  {
    public SettingsWindowModeEnumEntry(WindowModeDefinition.DefinitionType value, string nameLoca, string tooltipLoca, params RuntimePlatform[] platforms)
      : base(value, nameLoca, tooltipLoca, HardwareVersion.Default, platforms)
    {
    }
  }

  [Serializable]
  public class XboxResolutionEnumEntry : ASettingsEntry<XboxResolutionDefinition.DefinitionType>
  {
    /// <summary>
    /// This is the only entry whose hardware is not Default (the 2K/4K choice is the Xbox One X's). IsValidForPlatform then also demands a
    /// matching hardware version.
    /// </summary>
    public XboxResolutionEnumEntry(XboxResolutionDefinition.DefinitionType value, string nameLoca, string tooltipLoca, params RuntimePlatform[] platforms)
      : base(value, nameLoca, tooltipLoca, HardwareVersion.XboxOneX, platforms)
    {
    }
  }

  [Serializable]
  public class SettingsEnabledEnumEntry : ASettingsEntry<SettingsEnabledDefinition.DefinitionType>
  {
    public SettingsEnabledEnumEntry(SettingsEnabledDefinition.DefinitionType value, string nameLoca, string tooltipLoca, params RuntimePlatform[] platforms)
      : base(value, nameLoca, tooltipLoca, HardwareVersion.Default, platforms)
    {
    }
  }

  /// <summary>
  /// The default asset's value is overwritten with Screen.currentResolution each time defaults are
  /// loaded.
  /// </summary>
  [Serializable]
  public class SettingsResolutionEntry : ASettingsEntry<Resolution>
  {
    public SettingsResolutionEntry(Resolution value, string nameLoca, string tooltipLoca, params RuntimePlatform[] platforms)
      : base(value, nameLoca, tooltipLoca, HardwareVersion.Default, platforms)
    {
    }
  }

  [Serializable]
  public class ControllerEnabledEntry : ASettingsEntry<ControllerEnabledDefinition.DefinitionType>
  {
    /// <summary>
    /// Its default and platform list come from the declaring category, for example Mouse on the
    /// Windows editor and player in GameplaySettings.
    /// </summary>
    public ControllerEnabledEntry(ControllerEnabledDefinition.DefinitionType value, string nameLoca, string tooltipLoca, params RuntimePlatform[] platforms)
      : base(value, nameLoca, tooltipLoca, HardwareVersion.Default, platforms)
    {
    }
  }
}
