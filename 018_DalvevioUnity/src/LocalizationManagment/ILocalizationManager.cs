/*
 * Translation store with a read-only Language. LoadData takes key and text pairs plus a language,
 * and TranslateText takes a key and any number of extra parameters. HasTranslationFor checks a
 * key, and AddTranslation adds a single key.
 */
using System.Collections.Generic;

namespace Dalvevio.Unity.LocalizationManagment
{
  public interface ILocalizationManager
  {
    string Language { get; }

    string TranslateText(string key, params object[] parameters);

    void LoadData(IEnumerable<KeyValuePair<string, string>> data, string language);
    bool HasTranslationFor(string key);
    void AddTranslation(string key, string translation);
  }
}
