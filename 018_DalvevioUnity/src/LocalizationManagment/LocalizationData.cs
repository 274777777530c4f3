/*
 * Pairs a language name with a sequence of key and translation pairs, storing the sequence
 * reference as given, so a lazy query runs only when read.
 */
using System.Collections.Generic;

namespace Dalvevio.Unity.LocalizationManagment
{
    public class LocalizationData
    {

        public LocalizationData(IEnumerable<KeyValuePair<string, string>> translations, string language)
        {
            Language = language;
            Translations = translations;
        }

        public IEnumerable<KeyValuePair<string, string>> Translations { get; private set; }

        public string Language { get; private set; }
    }
}
