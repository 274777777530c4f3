/*
 * Holds the player's display name as an observable value and fills it from the account system on
 * construction, unless a suggested name has already been set. Saving first asks the account system
 * whether the name contains bad words. Only on a clean result does it store the name locally, send
 * it to the account system and call the registered saved handler. If the initial fetch is still
 * pending, the save waits for it to finish and then uses the name captured when the save was
 * requested.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Utilities;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
	public sealed class PlayerViewModel : IPlayerViewModel, IDisplayNameChangeViewModel
	{
		private readonly IAccountSystemCommunication mAccountSystemCommunication;
		private readonly IObservableVariable<string> mDisplayName;
		private Action<string> mOnDisplayNameSaved;
		private IPromise<string> mDisplayNamePromise;
		private bool mWasNameSuggested;

		IObservableVariable<string> IDisplayNameChangeViewModel.DisplayName
		{
			get { return mDisplayName; }
		}

		public IPlayerSeasonViewModel PlayerSeasonViewModel { get; set; }

		public IObservableValue<string> DisplayName
		{
			get { return mDisplayName; }
		}

		public PlayerViewModel(IAccountSystemCommunication accountSystemCommunication)
		{
			mAccountSystemCommunication = accountSystemCommunication;
			mDisplayName = new ObservableString(string.Empty);

			GetDisplayNameFromAccountSystem();
		}

		private void GetDisplayNameFromAccountSystem()
		{
			mDisplayNamePromise = mAccountSystemCommunication.GetDisplayName().Then(OnDisplayNameReceived).LogError();
		}

		private void OnDisplayNameReceived(IPromise<string> p)
		{
			// A name set by SetSuggestedName before the fetch completes takes priority, so the
			// fetched value is discarded.
			if (!mWasNameSuggested) mDisplayName.Value = p.Value;
		}

		public IPromise<bool> SaveDisplayName()
		{
			if (IsWaitingForDisplayNameFromAccountSystem)
			{
				// Captured now because a completing fetch may overwrite mDisplayName before the
				// deferred check runs.
				string currentName = mDisplayName.Value;
				var result = new Promise<bool>();
				mDisplayNamePromise.FollowedBy(a => VerifyAndSaveDisplayName(currentName), result);
				return result;
			}
			return VerifyAndSaveDisplayName(mDisplayName.Value);
		}

		private IPromise<bool> VerifyAndSaveDisplayName(string displayName)
		{
			var promise = mAccountSystemCommunication.ContainsBadWords(displayName);
			promise.Then(p => HandleBadWordCheckResponse(p.Value, displayName));
			// The caller receives the bad-word check result itself, so true means the name was
			// rejected and not saved.
			return promise;
		}

		private void HandleBadWordCheckResponse(bool containsBadWord, string displayName)
		{
			Logger.Info("PlayerViewModel.HandleBadWordCheckResponse(): {0}, {1}", displayName, containsBadWord);
			if (!containsBadWord)
				DoSaveDisplayName(displayName);
		}

		private void DoSaveDisplayName(string displayName)
		{
			mDisplayName.Value = displayName;
			mAccountSystemCommunication.SetDisplayName(displayName);

			if (mOnDisplayNameSaved != null)
				mOnDisplayNameSaved(displayName);
		}

		/// <summary>
		/// True only while a fetch has been started and has not yet finished.
		/// </summary>
		private bool IsWaitingForDisplayNameFromAccountSystem
		{
			get
			{
				if (mDisplayNamePromise == null)
					return false;
				if (mDisplayNamePromise.HasFinished)
					return false;

				return true;
			}
		}

		public void SetSuggestedName(string suggestedName)
		{
			mWasNameSuggested = true;
			mDisplayName.Value = suggestedName;
		}

		public void SetDisplayNameSavedHandler(Action<string> onDisplayNameSaved)
		{
			mOnDisplayNameSaved = onDisplayNameSaved;
		}
	}
}
