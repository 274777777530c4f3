/*
 * Keeps a working copy of five graphics options as observable definition entries, which the
 * settings screen edits by stepping forward or backward through fixed entry arrays. SetValues
 * fills the copy from a settings object by matching each stored type to its entry. Apply writes
 * the copy back into the live settings, sets Unity's shadow resolution when the platform check
 * passes, applies the settings and can also save them. Dismissing reloads the copy from the live
 * settings without applying, while restoring defaults loads the default settings, applies them and
 * saves.
 */
using System;
using System.Linq;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Settings;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public class GraphicsSettingViewModel : IGraphicsSettingsViewModel, ISubSettingsViewModel
    {
        private readonly ISettingsSystem mSettingsSystem;
        private readonly ObservableVariable<SettingsEnabledDefinition.Entry> mDepthOfField = new ObservableVariable<SettingsEnabledDefinition.Entry>();
        private readonly ObservableVariable<SettingsEnabledDefinition.Entry> mBloom = new ObservableVariable<SettingsEnabledDefinition.Entry>();
        private readonly ObservableVariable<SettingsQualityDefinition.Entry> mShadowQuality = new ObservableVariable<SettingsQualityDefinition.Entry>();
        private readonly ObservableVariable<AntiAliasingDefinition.Entry> mAntiAliasingMethod = new ObservableVariable<AntiAliasingDefinition.Entry>();
        private readonly ObservableVariable<SettingsQualityDefinition.Entry> mFastAntiAliasingQuality = new ObservableVariable<SettingsQualityDefinition.Entry>();

        public GraphicsSettingViewModel(ISettingsSystem settingsSystem)
        {
            mSettingsSystem = settingsSystem;
            // The working copy must be filled before Apply, which reads every entry's Type;
            // applying without saving then puts the loaded values into effect at construction.
            SetValues(mSettingsSystem.Settings);
            Apply(false);
        }

        public string SettingName => mSettingsSystem.Settings.GraphicsSettings.SettingName;

        public void Apply(bool save)
        {
            // Edits made through the Next and Previous methods stay in the working copy until
            // these writes copy each entry's Type into the live settings.
            mSettingsSystem.Settings.GraphicsSettings.EnableDepthOfField.Value = mDepthOfField.Value.Type;
            mSettingsSystem.Settings.GraphicsSettings.EnableBloom.Value = mBloom.Value.Type;
            mSettingsSystem.Settings.GraphicsSettings.ShadowQuality.Value = mShadowQuality.Value.Type;
            mSettingsSystem.Settings.GraphicsSettings.AntiAliasing.Value = mAntiAliasingMethod.Value.Type;
            mSettingsSystem.Settings.GraphicsSettings.FastAntiAliasingQuality.Value = mFastAntiAliasingQuality.Value.Type;

            if (mSettingsSystem.IsValidForPlatform(mSettingsSystem.Settings.VideoSettings.EnableVSync.ValidPlatforms, mSettingsSystem.Settings.VideoSettings.EnableVSync.ValidHardwareversion))
            {
                UnityEngine.QualitySettings.shadowResolution = GetShadowResolution();
            }

            mSettingsSystem.ApplySettingsOnLevelStart();

            // Saving is optional, so the constructor can apply without saving, while
            // RestoreDefault passes true.
            if (save)
            {
                mSettingsSystem.Save();
            }
        }

        private UnityEngine.ShadowResolution GetShadowResolution()
        {
            // Only Low, Medium and High have their own mapping; any other quality type falls back
            // to the Low resolution.
            switch (mShadowQuality.Value.Type)
            {
                case SettingsQualityDefinition.DefinitionType.Low:
                    return UnityEngine.ShadowResolution.Low;
                case SettingsQualityDefinition.DefinitionType.Medium:
                    return UnityEngine.ShadowResolution.Medium;
                case SettingsQualityDefinition.DefinitionType.High:
                    return UnityEngine.ShadowResolution.High;
                default:
                    return UnityEngine.ShadowResolution.Low;
            }
        }

        public void DismissChanges()
        {
            // Discards unapplied edits by reloading the entries from the live settings; nothing is
            // applied or saved here.
            SetValues(mSettingsSystem.Settings);
        }

        public void RestoreDefault()
        {
            // Loading defaults alone would only change the working copy, so Apply(true) is needed
            // to put them into effect and save them.
            SetValues(mSettingsSystem.DefaultSettings);
            Apply(true);
        }

        private void SetValues(SettingsScriptableObject settings)
        {
            // FirstOrDefault picks the entry whose Type equals the stored value; with no match,
            // the observable gets the default of the entry type.
            mDepthOfField.Value = SettingsEnabledDefinition.Entries.FirstOrDefault(e => e.Type == settings.GraphicsSettings.EnableDepthOfField.Value);
            mBloom.Value = SettingsEnabledDefinition.Entries.FirstOrDefault(e => e.Type == settings.GraphicsSettings.EnableBloom.Value);
            mShadowQuality.Value = SettingsQualityDefinition.Entries.FirstOrDefault(e => e.Type == settings.GraphicsSettings.ShadowQuality.Value);
            mAntiAliasingMethod.Value = AntiAliasingDefinition.Entries.FirstOrDefault(e => e.Type == settings.GraphicsSettings.AntiAliasing.Value);
            mFastAntiAliasingQuality.Value = SettingsQualityDefinition.Entries.FirstOrDefault(e => e.Type == settings.GraphicsSettings.FastAntiAliasingQuality.Value);
        }

        /// <summary>
        /// Exposes the live settings object, not the working copy, so reads through it do not see
        /// unapplied edits.
        /// </summary>
        public GraphicsSettings Settings => mSettingsSystem.Settings.GraphicsSettings;
        public IObservableVariable<SettingsEnabledDefinition.Entry> DepthOfField => mDepthOfField;
        public IObservableVariable<SettingsEnabledDefinition.Entry> Bloom => mBloom;
        public IObservableVariable<SettingsQualityDefinition.Entry> ShadowQuality => mShadowQuality;
        public IObservableVariable<AntiAliasingDefinition.Entry> AntiAliasingMethod => mAntiAliasingMethod;
        public IObservableVariable<SettingsQualityDefinition.Entry> FastAntiAliasingQuality => mFastAntiAliasingQuality;

        public void NextDephtOfFieldMode()
        {
            // Depth of field and bloom share the on/off definition list, so both use the same
            // index helpers.
            var nextIndex = NextEnabledDefinition(mDepthOfField.Value);
            mDepthOfField.Value = SettingsEnabledDefinition.Entries[nextIndex];
        }

        public void PreviousDephtOfFieldMode()
        {
            var previousIndex = PreviousEnabledDefinition(mDepthOfField.Value);
            mDepthOfField.Value = SettingsEnabledDefinition.Entries[previousIndex];
        }
        
        public void NextBloomMode()
        {
            var nextIndex = NextEnabledDefinition(mBloom.Value);
            mBloom.Value = SettingsEnabledDefinition.Entries[nextIndex];
        }

        public void PreviousBloomMode()
        {
            var previousIndex = PreviousEnabledDefinition(mBloom.Value);
            mBloom.Value = SettingsEnabledDefinition.Entries[previousIndex];
        }

        public void NextShadowQualityLevel()
        {
            // Shadow quality and fast anti-aliasing quality both step through the quality
            // definition list.
            var nextIndex = NextQualityDefinition(mShadowQuality.Value);
            mShadowQuality.Value = SettingsQualityDefinition.Entries[nextIndex];
        }

        public void PreviousShadowQualityLevel()
        {
            var previousIndex = PreviousQualityDefinition(mShadowQuality.Value);
            mShadowQuality.Value = SettingsQualityDefinition.Entries[previousIndex];
        }

        public void NextFastAntAliasingQualityLevel()
        {
            var nextIndex = NextQualityDefinition(mFastAntiAliasingQuality.Value);
            mFastAntiAliasingQuality.Value = SettingsQualityDefinition.Entries[nextIndex];
        }

        public void PreviousFastAntiAliasingQualityLevel()
        {
            var previousIndex = PreviousQualityDefinition(mFastAntiAliasingQuality.Value);
            mFastAntiAliasingQuality.Value = SettingsQualityDefinition.Entries[previousIndex];
        }

        public void NextAntAliasingMethod()
        {
            var selectedIndex = AntiAliasingDefinition.Entries.IndexOf(r => r == mAntiAliasingMethod.Value);
            // Wraps to the first entry: with 3 entries, index 2 becomes (2 + 1) % 3 = 0.
            selectedIndex = (selectedIndex + 1) % AntiAliasingDefinition.Entries.Length;
            mAntiAliasingMethod.Value = AntiAliasingDefinition.Entries[selectedIndex];
        }

        public void PreviousAntiAliasingMethod()
        {
            var selectedIndex = AntiAliasingDefinition.Entries.IndexOf(r => r == mAntiAliasingMethod.Value);
            // Stepping back from index 0 gives -1, which wraps to the last entry.
            selectedIndex -= 1;
            if (selectedIndex < 0)
            {
                selectedIndex = AntiAliasingDefinition.Entries.Length - 1;
            }
            mAntiAliasingMethod.Value = AntiAliasingDefinition.Entries[selectedIndex];
        }

        private int NextQualityDefinition(SettingsQualityDefinition.Entry current)
        {
            // Same wrap as the anti-aliasing cycle; an index of -1 from IndexOf would also become
            // 0, the first entry.
            return (SettingsQualityDefinition.Entries.IndexOf(r => r == current) + 1) % SettingsQualityDefinition.Entries.Length;
        }
        
        private int PreviousQualityDefinition(SettingsQualityDefinition.Entry current)
        {
            // From index 0 the result is Length - 1; an index of -1 also lands there, because -2
            // is below zero.
            var selectedIndex = SettingsQualityDefinition.Entries.IndexOf(r => r == current);
            selectedIndex -= 1;
            if (selectedIndex < 0)
            {
                selectedIndex = SettingsQualityDefinition.Entries.Length - 1;
            }

            return selectedIndex;
        }

        private int NextEnabledDefinition(SettingsEnabledDefinition.Entry current)
        {
            // With a 2-entry list, index 1 gives (1 + 1) % 2 = 0 and index 0 gives 1, so the mode
            // toggles back and forth.
            return (SettingsEnabledDefinition.Entries.IndexOf(r => r == current) + 1) % SettingsEnabledDefinition.Entries.Length;
        }
        
        private int PreviousEnabledDefinition(SettingsEnabledDefinition.Entry current)
        {
            // Backward counterpart of NextEnabledDefinition, with the same wrap from the first
            // entry to the last.
            var selectedIndex = SettingsEnabledDefinition.Entries.IndexOf(r => r == current);
            selectedIndex -= 1;
            if (selectedIndex < 0)
            {
                selectedIndex = SettingsEnabledDefinition.Entries.Length - 1;
            }

            return selectedIndex;
        }
    }
}
