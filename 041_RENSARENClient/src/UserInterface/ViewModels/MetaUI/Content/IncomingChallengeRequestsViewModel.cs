/*
 * Keeps a bindable list of incoming challenge requests in step with the challenge controller,
 * which calls this object through its observer methods. When an incoming request arrives, the
 * player info is fetched asynchronously, and only then is a view model built and added to the
 * list. A removal can arrive before that fetch finishes. In that case the request is parked in a
 * list of removed-but-unbuilt requests, so the pending callback discards it instead of adding a
 * stale entry. Dispose empties that list and detaches from the controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
	public class IncomingChallengeRequestsViewModel : IIncomingChallengeRequestsViewModel, IChallengeRequestObserver, IDisposable
	{
		public IncomingChallengeRequestsViewModel(IChallengeController challengeController,
			IAccountSystemCommunication accountSystemCommunication,
			IOtherPlayerViewModelFactory otherPlayerViewModelFactory)
		{
			mChallengeController = challengeController;
			mAccountSystemCommunication = accountSystemCommunication;
			mOtherPlayerViewModelFactory = otherPlayerViewModelFactory;
			mChallengeRequestViewModels = new ObservableCollection<IIncomingChallengeRequestViewModel>(new List<IIncomingChallengeRequestViewModel>());

			// From here until Dispose, the controller's callbacks reach this instance, so Dispose
			// must be called to stop them.
			mChallengeController.AddObserver(this);
			// Holds incoming requests removed while their player-info fetch was still pending;
			// each entry is consumed by the fetch callback that finds it.
			mAsyncNoFlyList = new List<IChallengeRequest>();
		}

		public void OnInvitationDeclined(IChallengeRequest challengeRequest, ChallengeRequestAbortCode abortCode)
		{

		}

		#region ChallengeRequestCommon

		public void OnChallengeReceived(IChallengeRequest challengeRequest)
		{
			// Only incoming requests are handled here; outgoing ones are ignored by both this
			// method and OnChallengeRemoved.
			if (challengeRequest.IsIncoming)
			{
				var challengeeGuid = challengeRequest.ChallengeeGuid;

				// Requests are matched by reference, so a request that already has a view model
				// does not start a second fetch.
				var challengeRequestViewModel = mChallengeRequestViewModels.FirstOrDefaultAotCompatible(a => a.ChallengeRequest == challengeRequest);
				if (challengeRequestViewModel == null)
				{
					// The view model is only created inside the callback, so the list stays
					// unchanged until the player info has arrived.
					mAccountSystemCommunication.GetPlayerInfos(challengeeGuid)
						.Then(p =>
						{
							// The request was removed while the fetch was pending: drop its marker
							// and build nothing, so a withdrawn challenge never shows up.
							if (mAsyncNoFlyList.Contains(challengeRequest))
							{
								mAsyncNoFlyList.Remove(challengeRequest);
							}
							else
							{
								IOtherPlayerViewModel challengeeViewModel = mOtherPlayerViewModelFactory.CreateViewModelFromPlayerInfo(challengeeGuid, p.Value);
								challengeRequestViewModel = new IncomingChallengeRequestViewModel(challengeRequest, challengeeViewModel);
								mChallengeRequestViewModels.Add(challengeRequestViewModel);
							}
						})
						.OnError(p => Logger.Warning("OutgoingChallengeViewModel.OnChallengeSent(): An exception occured: {0}:\n{1}\n----------- StackTrace -----------\n{2}", p.Error.GetType(), p.Error.Message, p.Error.StackTrace));
				}
			}
		}

		public void OnChallengeCancelled(IChallengeRequest challengeRequest)
		{

		}

		public void OnChallengeInvitationAccepted(IChallengeRequest challengeRequest)
		{

		}

		public void OnChallengeeAcceptedInvitation(IChallengeRequest challengeRequest)
		{

		}

		public void OnChallengeAborted(IChallengeRequest challengeRequest, ChallengeRequestAbortCode abortCode)
		{

		}

		#endregion

		public void OnChallengeSent(IChallengeRequest challengeRequest)
		{

		}

		public void OnChallengeRemoved(IChallengeRequest challengeRequest)
		{
			if (challengeRequest.IsIncoming)
			{
				var challengeRequestViewModel = mChallengeRequestViewModels.FirstOrDefaultAotCompatible(a => a.ChallengeRequest == challengeRequest);
				if (challengeRequestViewModel == null)
				{
					// No view model exists yet, which means its fetch may still be running; record
					// the request so that callback skips it.
					mAsyncNoFlyList.Add(challengeRequest);
				}
				else
				{
					mChallengeRequestViewModels.Remove(challengeRequestViewModel);
				}
			}
		}
		
		public IObservableCollection<IIncomingChallengeRequestViewModel> IncomingChallengeRequestViewModels
		{
			get { return mChallengeRequestViewModels; }
		}

		/// <summary>
		/// Taken from the controller rather than from the collection's size, so it can differ while
		/// fetches are still pending.
		/// </summary>
		public IObservableValue<int> IncomingChallengeRequestCount
		{
			get { return mChallengeController.IncomingRequestCount; }
		}

		public void Dispose()
		{
			mAsyncNoFlyList.Clear();

			if (mChallengeController != null)
			{
				mChallengeController.RemoveObserver(this);
			}
		}

		private readonly IChallengeController mChallengeController;
		private readonly IAccountSystemCommunication mAccountSystemCommunication;
		private readonly IOtherPlayerViewModelFactory mOtherPlayerViewModelFactory;
		private readonly IObservableCollection<IIncomingChallengeRequestViewModel> mChallengeRequestViewModels;
		private readonly List<IChallengeRequest> mAsyncNoFlyList;
	}
}
