/*
 * Holds a sequence of key and translation pairs exactly as given: the reference is stored without
 * copying, and only the class itself can replace it.
 */
using System.Collections.Generic;

namespace RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment
{
  public class LocalizationData
  {
    public IEnumerable<KeyValuePair<string, string>> Translations { get; private set; }

    public LocalizationData(IEnumerable<KeyValuePair<string, string>> translations)
    {
      this.Translations = translations;
    }
  }
}
