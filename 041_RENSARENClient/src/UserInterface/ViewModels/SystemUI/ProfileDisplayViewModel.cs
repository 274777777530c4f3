/*
 * Mirrors the platform's active user into two observables, a has-user flag and a profile name, set
 * in the constructor and again on each UserChanged event until Dispose unsubscribes. No active
 * user gives false and an empty name.
 */
using Dalvevio.Platform;
using Dalvevio.Unity.NGUI.DataBinding;
using System;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public class ProfileDisplayViewModel : IProfileDisplayViewModel, IDisposable
    {
        public IObservableValue<string> ProfileName { get { return mProfileName; } }
        public IObservableValue<bool> HasUser { get { return mHasUser; } }

        private readonly ObservableString mProfileName = new ObservableString("");
        private readonly ObservableBool mHasUser = new ObservableBool(false);

        private readonly IPlatform mPlatform;

        public ProfileDisplayViewModel(IPlatform platform)
        {
            mPlatform = platform;
            mHasUser.Value = mPlatform.ActiveUser != null;
            // The null-conditional falls back to an empty string when there is no user or the user
            // has no name.
            mProfileName.Value = mPlatform.ActiveUser?.Name ?? "";
            mPlatform.UserChanged += OnUserChanged;
        }

        public void Dispose()
        {
            mPlatform.UserChanged -= OnUserChanged;
        }

        public void SwitchUser()
        {
            // Only forwards the request; this view model changes only when the platform raises
            // UserChanged.
            mPlatform.SwitchUser();
        }

        private void OnUserChanged()
        {
            if (mPlatform.ActiveUser == null)
            {
				mHasUser.Value = false;
                mProfileName.Value = "";
            }
            else
            {
                mHasUser.Value = true;
                mProfileName.Value = mPlatform.ActiveUser.Name;
            }
        }
    }
}
