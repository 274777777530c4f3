/*
 * Declares what each settings page shares: a name, Apply with a save flag, dismissing changes, and
 * restoring defaults.
 */
namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface ISubSettingsViewModel
    {
        string SettingName { get; }

        void Apply(bool save);
        void DismissChanges();
        void RestoreDefault();
    }
}
