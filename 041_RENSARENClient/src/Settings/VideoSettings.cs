/*
 * Declares the serializable video settings category. Each entry carries a default value,
 * localization keys for its name and tooltip, and, for most entries, the runtime platforms it
 * applies to. The two definition classes pair enum values with the localization keys used to
 * present window mode and console resolution choices.
 */
using System;
using UnityEngine;

namespace RENSAREN.Client.Settings
{
    [Serializable]
    public class VideoSettings : ASettingsCategory
    {
        public VideoSettings(string categoryLoca)
        {
            SettingName = categoryLoca;
        }

        /// <summary>
        /// Defaults to an empty Resolution struct and is limited to the Windows player and editor
        /// platforms.
        /// </summary>
        public SettingsResolutionEntry Resolution = new SettingsResolutionEntry(new Resolution(), "Settings.Video.Resolution.Name", "Settings.Video.Resolution.Tooltip",
            RuntimePlatform.WindowsPlayer, RuntimePlatform.WindowsEditor);

        [SettingsEntry]
        public XboxResolutionEnumEntry XboxResolution = new XboxResolutionEnumEntry(XboxResolutionDefinition.DefinitionType.TwoK,
            "XboxOne.VideoSetting.Name", "Settings.Video.WindowMode.Tooltip",
            RuntimePlatform.WindowsPlayer, RuntimePlatform.XboxOne);

        [SettingsEntry]
        public SettingsWindowModeEnumEntry WindowMode = new SettingsWindowModeEnumEntry(WindowModeDefinition.DefinitionType.Fullscreen, "Settings.Video.WindowMode.Name", "Settings.Video.WindowMode.Tooltip",
            RuntimePlatform.WindowsPlayer, RuntimePlatform.WindowsEditor);

        [SettingsEntry]
        public SettingsEnabledEnumEntry LockMouseToWindow = new SettingsEnabledEnumEntry(SettingsEnabledDefinition.DefinitionType.Enabled,"Settings.Video.LockMouseToWindow.Name", "Settings.Video.LockMouseToWindow.Tooltip",
            RuntimePlatform.WindowsPlayer, RuntimePlatform.WindowsEditor);

        [SettingsEntry]
        public SettingsEnabledEnumEntry EnableVSync = new SettingsEnabledEnumEntry(SettingsEnabledDefinition.DefinitionType.Enabled, "Settings.Video.EnableVsync.Name", "Settings.Video.EnableVsync.Tooltip",
            RuntimePlatform.WindowsPlayer, RuntimePlatform.WindowsEditor);

        /// <summary>
        /// Range bounds the value to 0 through 1, with 0.5 as the default midpoint, and no platform
        /// list is passed.
        /// </summary>
        [Range(0, 1)]
        [SettingsEntry]
        public SettingsFloatEntry GammaCorrection = new SettingsFloatEntry(0.5f, "Settings.Video.GammaCorrection.Name", "Settings.Video.GammaCorrection.Tooltip");
    }

    [Serializable]
    public class WindowModeDefinition
    {
        /// <summary>
        /// Choices in display order, each pairing an enum value with its localization key.
        /// </summary>
        public static Entry[] Entries =
        {
            new Entry() {Type = DefinitionType.Fullscreen, Loca = "Settings.Definitions.Fullscreen"},
            new Entry() {Type = DefinitionType.Windowed, Loca = "Settings.Definitions.Windowed"},
        };

        public enum DefinitionType
        {
            /// <summary>
            /// Explicit numbers keep serialized values stable if the members are reordered.
            /// </summary>
            Fullscreen = 0,
            Windowed = 1,
            BorderlessWindow = 2,
        }

        [Serializable]
        public class Entry
        {
            public DefinitionType Type;
            public string Loca;
        }
    }

    [Serializable]
    public class XboxResolutionDefinition
    {
        public static Entry[] Entries =
        {
            new Entry() {Type = DefinitionType.TwoK, Loca = "XboxOne.VideoSetting.TwoK"},
            new Entry() {Type = DefinitionType.FourK, Loca = "XboxOne.VideoSetting.FourK"}
        };

        public enum DefinitionType
        {
            /// <summary>
            /// Explicit numbers keep serialized values stable, as with the window mode enum.
            /// </summary>
            TwoK = 0,
            FourK = 1,
        }

        [Serializable]
        public class Entry
        {
            public DefinitionType Type;
            public string Loca;
        }
    }
}
