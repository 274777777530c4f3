using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Testing;
using System;
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using RENSAREN.ServerClientCommons.Interfaces.Tutorial;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData
{
    /// <summary>
    /// Interface to data required on gameplay level.
    /// </summary>
    public interface IGlobalData
	{
        /// <summary>
        /// Container for enemy activity descriptors.
        /// </summary>
        EnyActivityContainer Activities { get; }

        /// <summary>
        /// Data for tile effects.
        /// </summary>
        TileEffectContainer TileEffects { get; }

        /// <summary>
        /// Data for loadout.
        /// </summary>
        DefaultLoadout DefaultLoadout { get; }

        /// <summary>
        /// Gets the default inventory.
        /// </summary>
        [Obsolete("This has been replaced by the collection 'DefaultInventories'")]
        DefaultInventory DefaultInventory { get; }

        /// <summary>
        /// Gets the collection of default inventories for different payment models
        /// </summary>
        IDictionary<RENSAREN.ServerClientCommons.Metagameplay.PaymentModel, DefaultInventory> DefaultInventories { get; }


        /// <summary>
        /// The data that is provided for all game clients for testing purposes.
        /// Note: this should never be null for the game clients.
        /// </summary>
        TestingData TestingData { get; }

        /// <summary>
        /// Provides the account static data.
        /// </summary>
        StaticAccountData AccountData { get; }

        /// <summary>
        /// Provides the chat data.
        /// </summary>
        ChatData ChatData { get; }

        /// <summary>
        /// Provides the scripted mission data.
        /// </summary>
        ScriptedMissionData ScriptedMissionData { get; }
     
        /// <summary>
        /// Provides the <see cref="IDynamicWindowDataCollection"/>
        /// </summary>
        IDynamicWindowDataCollection DynamicWindowDataCollection { get; }

        /// <summary>
        /// Provides the <see cref="TutorialTrigger"/> collection
        /// </summary>
        IEnumerable<TutorialTrigger> TutorialTriggers { get; }

		/// <summary>
		/// Data that handles all gained items during tutorial.
		/// </summary>
		ITutorialInventory TutorialInventory { get; }

        /// <summary>
        /// Data that contains steam app ids for windows and mac
        /// </summary>
        SteamAppIdData SteamAppIdData { get; }

        /// <summary>
        /// Static data for login reminder notifications, read together with the other global
        /// gameplay data.
        /// </summary>
        LoginReminderNotificationDataContainer LoginReminderNotificationData { get; }

        /// <summary>
        /// Provides all necessary static data for scripted missions.
        /// </summary>
        StaticMissionData MissionData { get; }
    }

    /// <summary>
    /// Presentation data for hard currency packages, looked up by package id or listed as a whole.
    /// </summary>
    public interface IHardCurrencyPackageStaticData
    {
        /// <summary>
        /// Gets a single hard currency package with given id
        /// </summary>
        VisualGameworld.HardCurrencyPackagePresentationData HardCurrencyPackage(int packageId);

        /// <summary>
        /// Every hard currency package, for views that list them all instead of asking by id.
        /// </summary>
        IEnumerable<VisualGameworld.HardCurrencyPackagePresentationData> AllHardCurrencyPackages { get; }
    }

    /// <summary>
    /// Top-level interface to all static database content.
    /// </summary>
    public interface IStaticData
    {
        /// <summary>
        /// Container for agent related data.
        /// </summary>
        IAgentData AgentData { get; }

        /// <summary>
        /// Container for global properties.
        /// </summary>
        IGlobalData Globals { get; }

        /// <summary>
        /// Container for presentation specific data.
        /// </summary>
        IPresentationData PresentationData { get; }

        /// <summary>
        /// Container for match meta property specific data.
        /// </summary>
        IStaticMetagameplayData StaticMetagameplayData { get; }

        /// <summary>
        /// Container for gameplay related data.
        /// </summary>
        IGameplayData GameplayData { get; }
    }

    /// <summary>
    /// Static data for match rewards and the badges tied to them.
    /// </summary>
    public interface IGameplayData
    {
        /// <summary>
        /// Container for match-rewards.
        /// </summary>
        IEnumerable<MatchRewardData> MatchRewards { get; }

        /// <summary>
        /// Matchreward badges
        /// </summary>
        IEnumerable<MatchRewardBadgeData> MatchRewardBadges { get; }
    }

    /// <summary>
    /// Static metagame data: shop, achievements, scores, levels, shell packages, league, unlock
    /// rules, quests and coupons.
    /// </summary>
    public interface IStaticMetagameplayData
    {
        ShopInformation ShopInformation { get; }

        AchievementContainer Achievements { get; }

        MainGoalAchievementContainer MainGoalAchievements { get; }

        /// <summary>
        /// Provides the static data of the mainGoal achievements that open the "rate game dialogue"
        /// </summary>
        RateDialogueTriggerAchievementContainer RateDialogueTriggerAchievements {get;}

        ScoreContainer Scores { get; }
        
        ScoreDisplayContainer ScoreDisplays { get; }
        
        PlayerLevelContainer PlayerLevels { get; }
        
        ShellPackageContainer AetherShellPackages { get; }
        
        ShellRarityContainer AetherShellRarities { get; }

        ShellInformationContainer AetherShellInformations { get; }

        /// <summary>
        /// The league that the static data treats as current.
        /// </summary>
        Metagameplay.Leagues.League CurrentLeague { get; }

        /// <summary>
        /// Achievement requirements that gate feature unlocks, held as an array.
        /// </summary>
        AchievementFeatureUnlockRequirement[] AchievementFeatureUnlockRequirementData { get; }

        /// <summary>
        /// Save point requirements that gate feature unlocks, held as an array.
        /// </summary>
        SavePointFeatureUnlockRequirement[] SavePointFeatureUnlockRequirementData { get; }
        
        Metagameplay.MasterImages.MasterImageData[] MasterImages { get; }

        IList<Metagameplay.DailyMissions.IDailyQuestSlotData> DailyQuestSlots { get; }

        Metagameplay.MissionBonusReward.IMissionBonusReward MissionBonusReward { get; }

        IEnumerable<CouponPackageData> Coupons { get; }
    }
}
