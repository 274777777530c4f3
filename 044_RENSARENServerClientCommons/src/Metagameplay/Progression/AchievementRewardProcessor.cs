/*
 * Grants the progression reward configured for an achievement. ProcessAchievement matches the
 * achievement's ServiceId against the injected achievement definitions. When that definition has a
 * reward, it passes the reward to the progression reward processor with the reason "achievement".
 */
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using System;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Metagameplay.Progression
{
	public class AchievementRewardProcessor : IAchievementRewardProcessor
	{
		private readonly IProgressionRewardProcessor mProgressionRewardProcessor;
		private readonly IEnumerable<AchievementData> mAchievementData;

		public AchievementRewardProcessor(IProgressionRewardProcessor progressionRewardProcessor, IEnumerable<AchievementData> achievementData)
		{
			mProgressionRewardProcessor = progressionRewardProcessor;
			mAchievementData = achievementData;
		}

		public void ProcessAchievement(IAchievement achievement)
		{
			// The first definition with a matching ServiceId wins, and later duplicates are
			// ignored. An unknown ServiceId throws instead of silently granting nothing.
			AchievementData achievementData = mAchievementData.FirstOrDefaultAotCompatible(a => a.ServiceId == achievement.ServiceId);
			if (achievementData == null)
				throw new InvalidOperationException(string.Format("Could not find achievement defined for serviceID: {0}", achievement.ServiceId));

			// A definition without a reward is valid and has no effect.
			if (achievementData.Reward != null)
			{
				mProgressionRewardProcessor.ProcessProgressionRewardData(achievementData.Reward, "achievement");
			}
		}
	}
}
