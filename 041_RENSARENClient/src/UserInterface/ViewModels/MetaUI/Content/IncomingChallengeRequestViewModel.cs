/*
 * Wraps one incoming challenge for the UI, passing status and remaining time straight through from
 * the request and pairing it with a view of the other player. Accept and Decline are forwarded to
 * the request. Only a failed accept is reported back, as a logged warning and the
 * OnChallengeAcceptFailed event.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
	public class IncomingChallengeRequestViewModel : IIncomingChallengeRequestViewModel
	{
		private readonly IChallengeRequest mChallengeRequest;
		private readonly IOtherPlayerViewModel mOtherPlayerViewModel;

		public IncomingChallengeRequestViewModel(IChallengeRequest challengeRequest, IOtherPlayerViewModel otherPlayerViewModel)
		{
			mOtherPlayerViewModel = otherPlayerViewModel;
			mChallengeRequest = challengeRequest;
		}

		public IChallengeRequest ChallengeRequest
		{
			get { return mChallengeRequest; }
		}

		public IOtherPlayerViewModel OtherPlayerViewModel
		{
			get { return mOtherPlayerViewModel; }
		}

		public IObservableValue<ChallengeStatus> Status
		{
			get { return mChallengeRequest.Status; }			
		}

		public IObservableValue<float> TimeLeft
		{
			get { return mChallengeRequest.TimeLeft; }
		}

		/// <summary>
		/// Backs OnChallengeAcceptFailed; it is null while nothing is subscribed, hence the check
		/// before raising it.
		/// </summary>
		private Action mOnChallengeAcceptFailedDelegate;

		public event Action OnChallengeAcceptFailed
		{
			add { mOnChallengeAcceptFailedDelegate += value; }
			remove { mOnChallengeAcceptFailedDelegate -= value; }
		}

		public void Accept()
		{
			mChallengeRequest.Accept().OnError(p =>
			{
				Logger.Warning("IncomingChallengeRequestViewModel.Accept(): An exception occured " +
					"when trying to accept Challenge: {0}:\n{1}\n----------- StackTrace -----------\n{2}",
					p.Error.GetType(),
					p.Error.Message,
					p.Error.StackTrace);
				// Raised after logging; subscribers learn that the accept failed, but the error
				// itself is not passed to them.
				if (mOnChallengeAcceptFailedDelegate != null)
					mOnChallengeAcceptFailedDelegate();
			});
		}

		public void Decline()
		{
			mChallengeRequest.Decline();
		}
	}
}
