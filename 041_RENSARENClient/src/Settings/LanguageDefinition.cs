/*
 * Lists the voice and text languages as an enum and pairs each with a localisation key for
 * display. The static Entries table is the source SettingsSystem filters when it builds the list
 * of installed voice languages. That list therefore follows this table's order, not the order the
 * folders are found on disk.
 */
using System;

namespace RENSAREN.Client.Settings
{
  [Serializable]
  public class LanguageDefinition
  {
    /// <summary>
    /// Member names double as sound-bank folder names. The scan matches folder names against these
    /// names exactly, including case, so renaming a member hides its folder.
    /// </summary>
    public enum DefinitionType
    {
      English,
      French,
      Italian,
      German,
      Spanish,
      Polish,
      Russian,
      Korean,
      Japanese,
      ChineseSimplified,
      Portuguese
    }

    [Serializable]
    public class Entry
    {
      public DefinitionType Type;

      public string Loca;
    }

    /// <summary>
    /// Holds one entry per enum member, in enum order. The display keys do not always repeat the
    /// member name: ChineseSimplified uses the Chinese key and Portuguese the Brazilian key.
    /// </summary>
    public static Entry[] Entries = new Entry[11]
    {
      new Entry
      {
        Type = DefinitionType.English,
        Loca = "Settings.Languages.English"
      },
      new Entry
      {
        Type = DefinitionType.French,
        Loca = "Settings.Languages.French"
      },
      new Entry
      {
        Type = DefinitionType.Italian,
        Loca = "Settings.Languages.Italian"
      },
      new Entry
      {
        Type = DefinitionType.German,
        Loca = "Settings.Languages.German"
      },
      new Entry
      {
        Type = DefinitionType.Spanish,
        Loca = "Settings.Languages.Spanish"
      },
      new Entry
      {
        Type = DefinitionType.Polish,
        Loca = "Settings.Languages.Polish"
      },
      new Entry
      {
        Type = DefinitionType.Russian,
        Loca = "Settings.Languages.Russian"
      },
      new Entry
      {
        Type = DefinitionType.Korean,
        Loca = "Settings.Languages.Korean"
      },
      new Entry
      {
        Type = DefinitionType.Japanese,
        Loca = "Settings.Languages.Japanese"
      },
      new Entry
      {
        Type = DefinitionType.ChineseSimplified,
        Loca = "Settings.Languages.Chinese"
      },
      new Entry
      {
        Type = DefinitionType.Portuguese,
        Loca = "Settings.Languages.Brazilian"
      }
    };
  }
}
