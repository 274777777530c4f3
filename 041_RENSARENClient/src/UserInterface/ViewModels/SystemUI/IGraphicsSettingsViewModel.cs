/*
 * Declares the graphics settings page: the GraphicsSettings object and five observable entries for
 * depth of field, bloom, shadow quality, anti-aliasing method and fast anti-aliasing quality. Each
 * entry has a Next and a Previous call that steps through its definition's entries. Shadow and
 * fast anti-aliasing quality share the SettingsQualityDefinition entry type, and depth of field
 * and bloom share SettingsEnabledDefinition.
 */
#region Using Directives

using RENSAREN.Client.Settings;
using Dalvevio.Unity.NGUI.DataBinding;

#endregion

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface IGraphicsSettingsViewModel : ISubSettingsViewModel
    {
        GraphicsSettings Settings { get; }

        IObservableVariable<SettingsEnabledDefinition.Entry> DepthOfField { get; }
        IObservableVariable<SettingsEnabledDefinition.Entry> Bloom { get; }
        IObservableVariable<SettingsQualityDefinition.Entry> ShadowQuality { get; }
        IObservableVariable<AntiAliasingDefinition.Entry> AntiAliasingMethod { get; }
        IObservableVariable<SettingsQualityDefinition.Entry> FastAntiAliasingQuality { get; }

        void NextDephtOfFieldMode();
        void PreviousDephtOfFieldMode();

        void NextBloomMode();
        void PreviousBloomMode();

        void NextShadowQualityLevel();
        void PreviousShadowQualityLevel();

        void NextFastAntAliasingQualityLevel();
        void PreviousFastAntiAliasingQualityLevel();

        void NextAntAliasingMethod();
        void PreviousAntiAliasingMethod();
    }
}
