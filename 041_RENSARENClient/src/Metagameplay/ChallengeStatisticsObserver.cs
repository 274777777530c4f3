/*
 * Logs friendly-challenge statistics whenever the challenge system reports a request being sent,
 * received, accepted, declined or timed out. Each handler first looks up the other player's
 * details through the account system and turns them into a view model. It then builds an
 * event-parameter dictionary and passes it to one shared sender, which adds the local player's
 * level and soft-currency balance before logging. A failed player lookup sends nothing, so a
 * statistic is dropped rather than logged with missing data. Cancelled, removed and
 * invitation-accepted notifications log nothing.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Core.Compability.Statistics;
using RENSAREN.Core.Compability.Interfaces.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces;

namespace RENSAREN.Client.Metagameplay
{
	public class ChallengeStatisticsObserver : IChallengeRequestObserver
	{
		private readonly IOtherPlayerViewModelFactory mOtherPlayerViewModelFactory;
		private readonly IAccountSystemCommunication mAccountSystemCommunication;
		private readonly IStatisticsLogger mStatisticsLogger;
		/// <summary>
		/// Supplies the local player's level and soft-currency balance, which are added to every
		/// event this class logs.
		/// </summary>
		private readonly IAccountMetaDataController mAccountMetaDataController;

		public ChallengeStatisticsObserver(IOtherPlayerViewModelFactory otherPlayerViewModelFactory, IAccountSystemCommunication accountSystemCommunication, IStatisticsLogger statisticsLogger, IAccountMetaDataController accountMetaDataController)
		{
		    mStatisticsLogger = statisticsLogger;
		    mAccountMetaDataController = accountMetaDataController;
			mOtherPlayerViewModelFactory = otherPlayerViewModelFactory;
			mAccountSystemCommunication = accountSystemCommunication;
		}

        /// <summary>
        /// Mutates the caller's dictionary by adding "current-level" and "sc-balance".
        /// Dictionary.Add throws if the caller already used either key, so handlers must not put
        /// those keys in their own parameters.
        /// </summary>
        private void SendPlayerChallengedStatisticsMessage(string eventName, Dictionary<string, object> eventParameters)
        {
            eventParameters.Add("current-level", mAccountMetaDataController.Level);
            eventParameters.Add("sc-balance", mAccountMetaDataController.SoftCurrency);
            var message = new StatisticsMessage
            {
                EventName = eventName,
                EventParameters = eventParameters
            };
            mStatisticsLogger.LogEvent(message);
        }

	    /// <summary>
	    /// Adapts the account-system lookup into a promise of a view model. The lookup always uses
	    /// the request's ChallengeeGuid, whichever side of the challenge this client is on.
	    /// </summary>
	    private IPromise<IOtherPlayerViewModel> GetOtherPlayerViewModel(IChallengeRequest challengeRequest)
		{
			var promise = new Promise<IOtherPlayerViewModel>();

            mAccountSystemCommunication.GetPlayerInfos(challengeRequest.ChallengeeGuid)
				.Then((p) =>
				{
					// p.Value holds the fetched player infos, which the factory combines with the
					// guid to build the view model.
					var challenged = mOtherPlayerViewModelFactory.CreateViewModelFromPlayerInfo(challengeRequest.ChallengeeGuid, p.Value);
					promise.Set(challenged);
				}).OnError((p) =>
				{
					// Forwards the lookup failure, so callers' OnError branches run and no
					// statistic is sent.
					promise.Set(p.Error);
				});

			return promise;
		}

        /// <summary>
        /// These three notifications produce no statistics event.
        /// </summary>
        public void OnChallengeCancelled(IChallengeRequest challengeRequest)
        {

        }

	    public void OnChallengeRemoved(IChallengeRequest challengeRequest)
	    {
	        
	    }

        public void OnChallengeInvitationAccepted(IChallengeRequest challengeRequest)
        {
            
        }

	    public void OnChallengeAborted(IChallengeRequest challengeRequest, ChallengeRequestAbortCode abortCode)
	    {
            // Only outgoing requests that ended by timeout are logged. Incoming requests and any
            // other abort code return before the player lookup is started.
            if (challengeRequest.IsIncoming || abortCode != ChallengeRequestAbortCode.TimeOut) return;

            GetOtherPlayerViewModel(challengeRequest).Then(p =>
	        {
	            var challenged = p.Value;
	            // answer false plus the abort code's enum name (for example "TimeOut") marks the
	            // request as unanswered. The manual decline and accept handlers log "Manual"
	            // instead.
	            var eventParameters = new Dictionary<string, object>()
	            {
	                {"challenged-player-guid", challenged.AccountHash},
	                {"challenged-player-level", challenged.Level},
                    {"answer", false},
                    {"error-code", abortCode.ToString()}
	            };
                // This shares its event name with the decline and accept handlers; "answer" and
                // "error-code" tell them apart.
                SendPlayerChallengedStatisticsMessage("FRIENDLY_CHALLENGE_REQUEST_ANSWER", eventParameters);
	        }).OnError(p =>
	        {
	            //Ignore statistics
	        });    
	    }

	    public void OnInvitationDeclined(IChallengeRequest challengeRequest, ChallengeRequestAbortCode abortCode)
        {
            GetOtherPlayerViewModel(challengeRequest).Then(p =>
            {
                var challenged = p.Value;
                // A manual decline is logged with answer false and the fixed error code "Manual",
                // regardless of the abort code passed in.
                var eventParameters = new Dictionary<string, object>()
                {
                     {"challenged-player-guid", challenged.AccountHash},
                     {"challenged-player-level", challenged.Level},
                     {"answer", false},
                     {"error-code", "Manual"}
                };
                SendPlayerChallengedStatisticsMessage("FRIENDLY_CHALLENGE_REQUEST_ANSWER", eventParameters);
            }).OnError(p =>
            {
                //Ignore statistics
            });
        }

	    public void OnChallengeReceived(IChallengeRequest challengeRequest)
		{
			GetOtherPlayerViewModel(challengeRequest).Then(p => {
				var challenging = p.Value;
				// Keys here use the "challenging-" prefix, unlike the "challenged-" keys of the
				// sent and answer events.
				var eventParameters = new Dictionary<string, object>()
				{
					{"challenging-player-guid", challenging.AccountHash},
					{"challenging-player-level", challenging.Level}
				};
			    SendPlayerChallengedStatisticsMessage("FRIENDLY_CHALLENGE_REQUEST_RECEIVED", eventParameters);
			}).OnError(p => {
			    //Ignore statistics
			});
		}
  		
		public void OnChallengeSent(IChallengeRequest challengeRequest)
		{
			GetOtherPlayerViewModel(challengeRequest).Then(p => {
				var challenged = p.Value;
				// Only the challenged player's hash and level are sent here; the shared sender
				// adds the local player's data.
				var eventParameters = new Dictionary<string, object>()
				{
					{"challenged-player-guid", challenged.AccountHash},
					{"challenged-player-level", challenged.Level}
				};
			    SendPlayerChallengedStatisticsMessage("FRIENDLY_CHALLENGE_REQUEST_SENT", eventParameters);
			}).OnError(p => {
                //Ignore statistics
			});;
		}

		public void OnChallengeeAcceptedInvitation(IChallengeRequest challengeRequest)
		{
			GetOtherPlayerViewModel(challengeRequest).Then(p => {
				var challenged = p.Value;
				// answer true with error code "Manual" records an accepted invitation under the
				// same event name as declines and timeouts.
				var eventParameters = new Dictionary<string, object>()
				{
					{"challenged-player-guid", challenged.AccountHash},
					{"challenged-player-level", challenged.Level},
					{"answer", true},
					{"error-code", "Manual"}
				};
				SendPlayerChallengedStatisticsMessage("FRIENDLY_CHALLENGE_REQUEST_ANSWER", eventParameters);
			}).OnError(p => {
                //Ignore statistics
			});;
		}
	}
}
