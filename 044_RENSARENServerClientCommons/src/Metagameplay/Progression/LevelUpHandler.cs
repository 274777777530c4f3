/*
 * Advances the account by one level when its experience reaches the requirement. It grants the
 * rewards configured for the level being left and records before-and-after figures in a
 * LevelUpContext. The account metadata controller holds the live level and experience, and the
 * level data lookup supplies per-level requirements and rewards. DoLevelUp works on experience
 * already held. DoLevelUpWithDelayedRewards also counts pending experience rewards, applies them,
 * and queues the level rewards in the delayed repository instead of granting them. Each call
 * raises the level by at most one, so reaching several levels takes repeated calls.
 */
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;

namespace RENSAREN.ServerClientCommons.Metagameplay.Progression
{
	public class LevelUpHandler : ILevelUpHandler
	{
		private readonly IProgressionRewardProcessor mProgressionRewardProcessor;
		private readonly IAccountMetaDataController mAccountMetaDataController;
		private readonly IPlayerLevelDataLookup mPlayerLevelDataLookup;
		private readonly IStaticGameDataHelper mStaticGameDataHelper;
		/// <summary>
		/// Holds the figures of the latest level-up, replaced in place by each successful call.
		/// </summary>
		private ILevelUpContext mILevelUpContext;

		public LevelUpHandler(
			IProgressionRewardProcessor progressionRewardProcessor,
			IAccountMetaDataController accountMetaDataController,
			IPlayerLevelDataLookup playerLevelDataLookup,
			IStaticGameDataHelper staticGameDataHelper
		)
		{
			mStaticGameDataHelper = staticGameDataHelper;
			mProgressionRewardProcessor = progressionRewardProcessor;
			mAccountMetaDataController = accountMetaDataController;
			mPlayerLevelDataLookup = playerLevelDataLookup;
			// Old and new fields start equal, so a context read before any level-up shows no
			// change. CalculateTotalExperience uses the lookup field, which must be assigned
			// before this point.
			LevelUpContext = new LevelUpContext
			{
				NewLevel = mAccountMetaDataController.Level,
				NewExperience = mAccountMetaDataController.Experience,
				NewExperienceRequired = mAccountMetaDataController.ExperienceRequired,
				OldLevel = mAccountMetaDataController.Level,
				OldExperience = mAccountMetaDataController.Experience,
				OldExperienceRequired = mAccountMetaDataController.ExperienceRequired,
				TotalExperience = CalculateTotalExperience()
			};
		}

		public ILevelUpContext LevelUpContext
		{
			get { return mILevelUpContext; }
			set { mILevelUpContext = value; }
		}

		public bool CanLevelUp()
		{
			// IncrementLevel stores the next level's XpRequired here, and a value of zero or less
			// blocks any further level-up. Example: Experience 120 with ExperienceRequired 100
			// returns true.
			return mAccountMetaDataController.ExperienceRequired > 0 && mAccountMetaDataController.Experience >= mAccountMetaDataController.ExperienceRequired;
		}

		public bool CanLevelUpWithDelayedRewards(IDelayedRewardRepository delayedRewardRepository)
		{
			if (!(mAccountMetaDataController.ExperienceRequired > 0))
				return false;
			// Pending experience rewards are counted without being applied. Example: Experience
			// 80, pending rewards of 15 and 10, and ExperienceRequired 100 give 105, so the method
			// returns true.
			int sum = delayedRewardRepository.DelayedRewards.Get<IExperienceReward>().SumAotCompatible(e => e.ExperiencePointsReward);
			int totalExperience = mAccountMetaDataController.Experience + sum;
			return totalExperience >= mAccountMetaDataController.ExperienceRequired;
		}

		public void DoLevelUp()
		{
			if (!CanLevelUp())
				return;

			// Order matters. Old values are captured first, and rewards are looked up for the
			// current level before IncrementLevel changes it. New values are read last.
			SetLevelDataOld();
			HandleRewards();
			IncrementLevel();
			SetLevelDataNew();
		}

		private void HandleRewards()
		{
			var currentPlayerLevelData = mPlayerLevelDataLookup.GetPlayerLevelData(mAccountMetaDataController.Level);
			// The rewards granted belong to the level being left, not the level reached.
			mProgressionRewardProcessor.ProcessProgressionRewardData(currentPlayerLevelData.ProgressionRewardData, "levelup");
			SetProgressionRewardInformation(currentPlayerLevelData);
		}

		private void SetProgressionRewardInformation(PlayerLevelData currentPlayerLevelData)
		{
			// Only aether shell rewards are copied into the context for display, with name and
			// icon taken from static data. Currency and item rewards are processed but not
			// recorded here.
			if (currentPlayerLevelData.ProgressionRewardData.AetherShellRewardData != null)
			{
				LevelUpContext.AetherShellAmount = currentPlayerLevelData.ProgressionRewardData.AetherShellRewardData.AetherShellAmount;
				var aetherShellSkillDataFromStaticData = mStaticGameDataHelper.GetAetherShellSkillDataFromStaticData(currentPlayerLevelData.ProgressionRewardData.AetherShellRewardData.AetherShellId);
				LevelUpContext.AetherShellIcon = aetherShellSkillDataFromStaticData.Icon;
				LevelUpContext.AetherShellName = aetherShellSkillDataFromStaticData.Name;
			}
		}

		private void SetLevelDataOld()
		{
			LevelUpContext.OldExperience = mAccountMetaDataController.Experience;
			LevelUpContext.OldExperienceRequired = mAccountMetaDataController.ExperienceRequired;
			LevelUpContext.OldLevel = mAccountMetaDataController.Level;
		}

		public void DoLevelUpWithDelayedRewards(IDelayedRewardRepository delayedRewardRepository, IAccountMetaDataRewardVisitor visitor)
		{
			if (!CanLevelUpWithDelayedRewards(delayedRewardRepository))
				return;

			SetLevelDataOld();
			// The pending experience is applied before IncrementLevel reads Experience, so the
			// carried-over amount includes it.
			delayedRewardRepository.DelayedRewards.ApplyAndDelete<IExperienceReward>(visitor);
			HandleRewards(delayedRewardRepository);
			IncrementLevel();
			SetLevelDataNew();
		}

		private void HandleRewards(IDelayedRewardRepository delayedRewardRepository)
		{
			PlayerLevelData currentPlayerLevelData = mPlayerLevelDataLookup.GetPlayerLevelData(mAccountMetaDataController.Level);
			// Unlike the immediate path, this passes the repository so the level rewards are
			// queued rather than granted.
			mProgressionRewardProcessor.ProcessProgressionRewardData(currentPlayerLevelData.ProgressionRewardData, delayedRewardRepository, "levelup");
			SetProgressionRewardInformation(currentPlayerLevelData);
		}

		private void SetLevelDataNew()
		{
			LevelUpContext.NewExperience = mAccountMetaDataController.Experience;
			LevelUpContext.NewExperienceRequired = mAccountMetaDataController.ExperienceRequired;
			LevelUpContext.NewLevel = mAccountMetaDataController.Level;
			LevelUpContext.TotalExperience = CalculateTotalExperience();
		}

		private void IncrementLevel()
		{
			var currentPlayerLevelData = mPlayerLevelDataLookup.GetPlayerLevelData(mAccountMetaDataController.Level);
			int newLevel = mAccountMetaDataController.Level + 1;
			int xpRequiredForNextLevel = mPlayerLevelDataLookup.GetPlayerLevelData(newLevel).XpRequired;
			// Surplus experience carries over: Experience 130 at a level whose XpRequired is 100
			// gives newXp 30. When the next level's requirement is zero or less, experience resets
			// to 0.
			int newXp = xpRequiredForNextLevel <= 0 ? 0 : mAccountMetaDataController.Experience - currentPlayerLevelData.XpRequired;
			mAccountMetaDataController.UpdateLevel(newLevel);
			mAccountMetaDataController.UpdateExperienceRequired(xpRequiredForNextLevel);
			mAccountMetaDataController.UpdateExperience(newXp);
		}

		private int CalculateTotalExperience()
		{
			int totalExperience = 0;
			int currentExpForCurrentLevel = mAccountMetaDataController.Experience;
			// Sums XpRequired for each completed level below the current one, then adds the
			// experience held in the current level. Example: at level 3, with requirements 100 and
			// 150 for levels 1 and 2 and 40 experience, the total is 290.
			for (int level = 1; level < mAccountMetaDataController.Level; level++)
			{
				var playerLevelData = mPlayerLevelDataLookup.GetPlayerLevelData(level);
				totalExperience += playerLevelData.XpRequired;
			}
			totalExperience += currentExpForCurrentLevel;
			return totalExperience;
		}
	}
}
