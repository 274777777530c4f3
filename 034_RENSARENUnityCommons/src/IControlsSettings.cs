/*
 * User control settings that can be read and set, with a SettingsChanged event and a Save call.
 */
using System;

namespace RENSAREN.UnityCommons {
    public interface IControlsSettings {
        bool BorderScrollingEnabled { get; set; }
        bool UseLeftButtonScrolling { get; set; }

        bool UseActionCam { get; set; }
        bool PostprocessingEffectsEnabled { get; set; }

        event EventHandler SettingsChanged;

        void Save();
    }
}
