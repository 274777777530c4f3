/*
 * Pairs the three quality levels with localisation keys for display. ApplySettingsOnLevelStart
 * passes the enum value cast to an int, so member order fixes the numbers Low 0, Medium 1, High 2.
 */
using System;

namespace RENSAREN.Client.Settings
{
  [Serializable]
  public class SettingsQualityDefinition
  {
    public enum DefinitionType
    {
      Low,
      Medium,
      High
    }

    [Serializable]
    public class Entry
    {
      public DefinitionType Type;

      public string Loca;
    }

    public static Entry[] Entries = new Entry[3]
    {
      new Entry
      {
        Type = DefinitionType.Low,
        Loca = "Settings.Definitions.QualityLow"
      },
      new Entry
      {
        Type = DefinitionType.Medium,
        Loca = "Settings.Definitions.QualityMedium"
      },
      new Entry
      {
        Type = DefinitionType.High,
        Loca = "Settings.Definitions.QualityHigh"
      }
    };
  }
}
