/*
 * Language chooser for devices. CurrentLanguage reads Unity's system language name on every
 * access, for example "German", and DefaultLanguage is the constructor argument kept unchanged.
 */
using System;
using RENSAREN.Client.Interfaces.Localization;
using UnityEngine;

namespace RENSAREN.Client.Localization
{
    public class MobileLocalizationChooser : ILocalizationChooser
    {
        public MobileLocalizationChooser(string defaultLanguage)
        {
            DefaultLanguage = defaultLanguage;
        }

        public string CurrentLanguage
        {
            get { return Application.systemLanguage.ToString(); }
        }

        public String DefaultLanguage
        {
            get; private set;
        }
    }
}
