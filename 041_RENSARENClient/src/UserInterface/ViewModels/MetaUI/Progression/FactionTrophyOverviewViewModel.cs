/*
 * Claims an achievement by resolving it through the achievement factory and passing it to the
 * claim handler only if it is complete. If the achievement is missing or incomplete, or if the
 * lookup or claim throws, the method returns null instead of a promise.
 */
using System;

using Dalvevio.Core.Compatibility.Promises;

using RENSAREN.Client.Interfaces.Metagameplay.Progression;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Core.Compability.Logging;


namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Progression
{
    public class FactionTrophyOverviewViewModel : IFactionTrophyOverviewViewModel
    {
        private readonly IClientAchievementClaimHandler mClientAchievementClaimHandler;
        private readonly IAchievementFactory mAchievementFactory;

        public FactionTrophyOverviewViewModel(IClientAchievementClaimHandler clientAchievementClaimHandler,
            IAchievementFactory achievementFactory)
        {
            mClientAchievementClaimHandler = clientAchievementClaimHandler;
            mAchievementFactory = achievementFactory;
        }

        public IPromise<Nothing> ClaimAchievement(ulong serviceID)
        {
            try
            {
                // The argument goes to GetAchievement, which treats it as a static-data
                // achievement id and maps it to a ServiceId there.
                var achievement = mAchievementFactory.GetAchievement(serviceID);
                if (achievement != null && achievement.IsComplete)
                    return mClientAchievementClaimHandler.ClaimAchievement(achievement);
            }
            catch (Exception e)
            {
                // The exception is logged with its type, message and stack trace and not rethrown,
                // so callers see only the null below.
                Logger.Warning("FactionTrophyOverviewViewModel.ClaimAchievement(): An exception occured: {0}:\n{1}\n----------- StackTrace -----------\n{2}", e.GetType(), e.Message, e.StackTrace);
            }

            // Reached when the achievement is missing, not complete, or an exception occurred, so
            // callers must check for null.
            return null;
        }
    }
}
