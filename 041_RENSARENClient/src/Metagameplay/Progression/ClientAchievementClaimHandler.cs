/*
 * Claims achievements with the server and tracks pending claims so the same achievement is not
 * sent twice at once. On construction, and on each completion event from the achievement service,
 * any achievement whose static data has AutoClaim set is passed to ClaimAchievement. A claim hands
 * the achievement to the reward processor, then sends the request. When the server answers, its
 * daily quest response goes to the quest controller and the reply settles the returned promise.
 */
#region

using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Metagameplay.Progression;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;

#endregion

namespace RENSAREN.Client.Metagameplay.Progression
{
	public class ClientAchievementClaimHandler : IClientAchievementClaimHandler
	{
        readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunicationAdapter;
	    readonly IAchievementRewardProcessor mAchievementRewardProcessor;
	    readonly IClientDailyQuestController mClientDailyQuestController;
	    readonly IStaticMetagameplayData mStaticMetagameplayData;
        readonly IAchievementServiceAdapter mAchievementServiceAdapter;

        /// <summary>
        /// Service ids of claims awaiting a server reply; each is added before sending and removed
        /// in both the reply and error handlers.
        /// </summary>
        readonly List<long> mSentClaimRequests = new List<long>();

		public ClientAchievementClaimHandler(IAchievementServiceAdapter achievementServiceAdapter,
			IMetaGameplayCommunicationAdapter metaGameplayCommunicationAdapter,
			IAchievementRewardProcessor achievementRewardProcessor,
			IClientDailyQuestController clientDailyQuestController,
			IStaticMetagameplayData staticMetagameplayData)
		{
		    mAchievementServiceAdapter = achievementServiceAdapter;
		    mAchievementServiceAdapter.OnAchievementCompleted += OnAchievementCompleted;

			mMetaGameplayCommunicationAdapter = metaGameplayCommunicationAdapter;
			mAchievementRewardProcessor = achievementRewardProcessor;
			mClientDailyQuestController = clientDailyQuestController;
			mStaticMetagameplayData = staticMetagameplayData;
			// Runs after every field is assigned, since auto-claiming uses the static data, the
			// reward processor and the communication adapter.
			CheckAllAchievements();
		}

		private void CheckAllAchievements()
		{
			var achievementList = mAchievementServiceAdapter.GetAllAchievements();
			// A null list is thrown as an error and aborts construction, while an empty list
			// claims nothing.
			if (achievementList == null) throw new NullReferenceException(string.Format("ClientAchievementClaimHandler.CheckAllAchievements(): AchievementServiceAdapter returned null list!"));
			achievementList.Apply(ProcessAchievement);
		}

		private void OnAchievementCompleted(IAchievement achievement)
		{
			ProcessAchievement(achievement);
		}

	    private void ProcessAchievement(IAchievement achievement)
	    {
	        var staticAchievement = mStaticMetagameplayData.Achievements.GetByServiceId(achievement.ServiceId);
	        // Achievements with no static entry or without AutoClaim wait for an explicit
	        // ClaimAchievement call; the promise from an automatic claim is discarded, so its
	        // failures show only in the warning log.
	        if(staticAchievement == null || !staticAchievement.AutoClaim) return;
            ClaimAchievement(achievement);
	    }

	    public IPromise<Nothing> ClaimAchievement(IAchievement achievement)
		{
			var promise = new Promise<Nothing>(false);
			// An incomplete achievement, one flagged "Claimed" or one already pending gets an
			// already-failed promise with the same message, and no request is sent.
			if(!achievement.IsComplete || achievement.Flags.Contains("Claimed") || this.mSentClaimRequests.Contains(achievement.ServiceId)) return promise.Set(new InvalidOperationException(String.Format("Achievement with serviceID '{0}' already claimed", achievement.ServiceId)));

            mSentClaimRequests.Add(achievement.ServiceId);

            // Runs before the server request, so it happens whatever the server later answers.
            mAchievementRewardProcessor.ProcessAchievement(achievement);
			mMetaGameplayCommunicationAdapter.ClaimAchievement(achievement.ServiceId)
			                                 .Then(p =>
                                             {
                                                 // The static achievement is looked up again by
                                                 // service id for the quest controller.
                                                 mClientDailyQuestController.OnDailyQuestControllerResponse(p.Value.DailyQuestControllerResponse, mStaticMetagameplayData.Achievements.GetByServiceId(achievement.ServiceId));

                                                 mSentClaimRequests.Remove(achievement.ServiceId);
                                                if (p.Value.Success)
												{
													promise.Set(new Nothing());
												}
												else
												{
													// A reply with Success false fails the promise with
													// an exception carrying the server's message.
													promise.Set(new Exception(p.Value.Message));
												}
											})
											 .OnError(p =>
                                             {
                                                Logger.Warning("ClientAchievementClaimHandler.ClaimAchievement(): An exception occured: {0}:\n{1}\n----------- StackTrace -----------\n{2}", p.Error.GetType(), p.Error.Message, p.Error.StackTrace);
                                                promise.Set(p.Error);
                                                 // Clearing the pending id after an error lets the
                                                 // same achievement be claimed again.
                                                 mSentClaimRequests.Remove(achievement.ServiceId);
											 });
			return promise;
		}
	}
}
