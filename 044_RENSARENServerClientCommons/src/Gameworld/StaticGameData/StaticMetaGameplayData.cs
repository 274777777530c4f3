/*
 * Exposes metagameplay static data, such as shop, achievement, score, level, shell, league,
 * unlock-requirement, daily-quest, bonus-reward and coupon data. Each property looks up the single
 * component of one type in the composite. Unlike StaticGameplayData, nothing is cached, so every
 * property read queries the composite again and reflects its current contents. The lookup key is
 * the exact requested type. Array and list properties therefore need a component registered under
 * that array or list type, not under the element type.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.DailyMissions;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MasterImages;
using Dalvevio.Core.Compatibility;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
	public class StaticMetaGameplayData : IStaticMetagameplayData
	{
	    private readonly IComposite mComposite;

	    public StaticMetaGameplayData(IComposite composite)
	    {
	        mComposite = composite;
	    }

	    public ShopInformation ShopInformation
	    {
            get { return mComposite.SingleComponent<ShopInformation>(); }
	    }
	    public AchievementContainer Achievements
	    {
            get { return mComposite.SingleComponent<AchievementContainer>(); }
	    }
        public MainGoalAchievementContainer MainGoalAchievements
	    {
            get { return mComposite.SingleComponent<MainGoalAchievementContainer>(); }
	    }
	    public RateDialogueTriggerAchievementContainer RateDialogueTriggerAchievements
	    {
            get { return mComposite.SingleComponent<RateDialogueTriggerAchievementContainer>(); }
	    }
	    public ScoreContainer Scores
	    {
            get { return mComposite.SingleComponent<ScoreContainer>(); }
	    }
	    public ScoreDisplayContainer ScoreDisplays
	    {
            get { return mComposite.SingleComponent<ScoreDisplayContainer>(); }
	    }
	    public PlayerLevelContainer PlayerLevels
	    {
            get { return mComposite.SingleComponent<PlayerLevelContainer>(); }
	    }
	    public ShellPackageContainer AetherShellPackages
        {
            get { return mComposite.SingleComponent<ShellPackageContainer>(); }
	    }
	    public ShellRarityContainer AetherShellRarities
	    {
            get { return mComposite.SingleComponent<ShellRarityContainer>(); }
	    }
	    public ShellInformationContainer AetherShellInformations
	    {
            get { return mComposite.SingleComponent<ShellInformationContainer>(); }
	    }
	    public MasterImageData[] MasterImages
	    {
            // The key is the array type MasterImageData[], so the whole array must be stored as
            // one component.
            get { return mComposite.SingleComponent<MasterImageData[]>(); }
	    }
		
		public League CurrentLeague
		{
            get { return mComposite.SingleComponent<League>(); }
		}

        public AchievementFeatureUnlockRequirement[] AchievementFeatureUnlockRequirementData
	    {
            get { return mComposite.SingleComponent<AchievementFeatureUnlockRequirement[]>(); }
	    }

        public SavePointFeatureUnlockRequirement[] SavePointFeatureUnlockRequirementData
	    {
            get { return mComposite.SingleComponent<SavePointFeatureUnlockRequirement[]>(); }
	    }

	    public IList<IDailyQuestSlotData> DailyQuestSlots
	    {
            // The key is the interface type IList<IDailyQuestSlotData> itself, not a concrete list
            // type.
            get { return mComposite.SingleComponent<IList<IDailyQuestSlotData>>(); }
	    }

        public Interfaces.Metagameplay.MissionBonusReward.IMissionBonusReward MissionBonusReward
	    {
	        get { return mComposite.SingleComponent<Interfaces.Metagameplay.MissionBonusReward.IMissionBonusReward>(); }
	    }

        public IEnumerable<CouponPackageData> Coupons
        {
            // The composite is queried for a CouponContainer, and that container is returned
            // directly as the coupon sequence, so callers enumerate the container itself.
            get { return mComposite.SingleComponent<CouponContainer>(); }
        }
	}
}
