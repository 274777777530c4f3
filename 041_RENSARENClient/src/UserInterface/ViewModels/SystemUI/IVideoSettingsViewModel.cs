/*
 * Declares the video settings page: the VideoSettings object and observable variables for the
 * Unity Resolution, window mode, Xbox resolution, mouse lock, vsync and gamma. It also has a
 * resolution-changed trigger and a plain ResolutionChanged flag. Choice settings are stepped with
 * Next and Previous calls, gamma is set directly by value, and ConfirmApply takes a save flag like
 * Apply.
 */
#region Using Directives

using RENSAREN.Client.Settings;
using UnityEngine;
using Dalvevio.Unity.NGUI.DataBinding;

#endregion

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface IVideoSettingsViewModel : ISubSettingsViewModel
    {
        VideoSettings Settings { get; }

        IObservableVariable<Resolution> Resolution { get; }
        IObservableVariable<WindowModeDefinition.Entry> WindowMode { get; }
        IObservableVariable<XboxResolutionDefinition.Entry> XboxResolution { get; }
        IObservableVariable<SettingsEnabledDefinition.Entry> LockMouseToWindow { get; }
        IObservableVariable<SettingsEnabledDefinition.Entry> EnableVSync { get; }
        IObservableVariable<float> GammaCorrection { get; }

        IObservableVariable<bool> ResolutionHasChangedTrigger { get; }

        bool ResolutionChanged { get; }

        void SetNextResolution();
        void SetPreviousResolution();

        void SetNextXboxResolution();
        void SetPreviousXboxResolution();

        void SetNextWindowMode();
        void SetPreviousWindowMode();

        void SetNextLockMouseMode();
        void SetPreviousLockMouseMode();

        void SetNextVSyncMode();
        void SetPreviousVSyncMode();

        void SetGammaCorrection(float value);

        void ConfirmApply(bool save);
    }
}
