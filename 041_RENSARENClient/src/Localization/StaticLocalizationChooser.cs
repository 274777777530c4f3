/*
 * Fixed language chooser in which both languages are always "English", so a fallback in
 * RuntimeLocalizationLoader requests the same file again.
 */
using RENSAREN.Client.Interfaces.Localization;
using UnityEngine;

namespace RENSAREN.Client.Localization
{
    public class StaticLocalizationChooser : ILocalizationChooser
    {
        public string CurrentLanguage
        {
            get { return SystemLanguage.English.ToString(); }
        }

        public string DefaultLanguage
        {
            get { return SystemLanguage.English.ToString(); }
        }
    }
}
