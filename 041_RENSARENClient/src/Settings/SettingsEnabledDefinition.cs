/*
 * Pairs the two values of an on/off setting with localisation keys for display. The Entries table
 * holds one entry per enum member, in enum order.
 */
using System;

namespace RENSAREN.Client.Settings
{
  [Serializable]
  public class SettingsEnabledDefinition
  {
    public enum DefinitionType
    {
      Enabled,
      Disabled
    }

    [Serializable]
    public class Entry
    {
      public DefinitionType Type;

      public string Loca;
    }

    public static Entry[] Entries = new Entry[2]
    {
      new Entry
      {
        Type = DefinitionType.Enabled,
        Loca = "Settings.Definitions.Enabled"
      },
      new Entry
      {
        Type = DefinitionType.Disabled,
        Loca = "Settings.Definitions.Disabled"
      }
    };
  }
}
