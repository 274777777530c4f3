/*
 * Holds the demo mode settings in a form XML serialization can read: an enabled flag stored as an
 * attribute and a Buttons list of buttons that each carry a header text.
 */
using System.Xml.Serialization;

namespace RENSAREN.Client.Configuration
{
    public class DemoModeConfiguration
    {
        [XmlAttribute("enabled")]
        public bool IsEnabled { get; set; }

        /// <summary>
        /// The element name of each item picks its subtype: StartLevelButton carries a level, a
        /// difficulty and a Mercenary list, while LoadSavegameButton carries a path; the default
        /// empty array leaves no buttons when none are given.
        /// </summary>
        [XmlArray("Buttons")]
        [XmlArrayItem("StartLevelButton", typeof(StartLevelButton))]
        [XmlArrayItem("LoadSavegameButton", typeof(LoadSavegameButton))]
        public Button[] Buttons { get; set; } = new Button[0];

        [XmlInclude(typeof(StartLevelButton))]
        [XmlInclude(typeof(LoadSavegameButton))]
        public class Button
        {
            [XmlAttribute("header")]
            public string Header { get; set; }
        }

        public class StartLevelButton : Button
        {
            [XmlArray]
            [XmlArrayItem("Mercenary")]
            public string[] Mercenaries { get; set; }
            public string Level { get; set; }
            public string Difficulty { get; set; }
        }

        public class LoadSavegameButton : Button
        {
            public string Path { get; set; }
        }
    }
}
