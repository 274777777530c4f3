/*
 * Language chooser fixed at construction. CurrentLanguage returns the string passed in, unchanged
 * and possibly null or empty, while DefaultLanguage always returns Unity's SystemLanguage English
 * name, "English".
 */
using RENSAREN.Client.Interfaces.Localization;
using UnityEngine;

namespace RENSAREN.Client.Localization
{
    public class ConfigurationLocalizationChooser : ILocalizationChooser
    {
        private readonly string mLanguage;

        public ConfigurationLocalizationChooser(string language)
        {
            mLanguage = language;
        }

        public string CurrentLanguage
        {
            get { return mLanguage; }
        }

        public string DefaultLanguage
        {
            get
            {
                return SystemLanguage.English.ToString();
            }
        }
    }
}
