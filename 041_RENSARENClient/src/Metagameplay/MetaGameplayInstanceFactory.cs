/*
 * Creates MetaGameplayInstance objects. The shop controller, static data, communication adapters
 * and update dispatcher held here are passed to every instance it builds. The account data,
 * achievement adapter, buy flow controller, catalogue game name, coupon app key and master image
 * view model are supplied on each call.
 */
namespace RENSAREN.Client.Metagameplay
{
    using System;

    using Dalvevio.DataMining.Interfaces.Achievements;

    using RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.RandomNumbers;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;
    using RENSAREN.ServerClientCommons.Metagameplay;
    using RENSAREN.ServerClientCommons.Metagameplay.AetherShell;
    using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
    using RENSAREN.Client.Interfaces.Metagameplay;
    using RENSAREN.Client.Interfaces.Metagameplay.Shop;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
    using RENSAREN.Client.Metagameplay.Shop;
    using RENSAREN.Client.UserInterface.ViewModels.MetaUI;
    using RENSAREN.Core.Compability.Interfaces.Timing;

    public class MetaGameplayInstanceFactory : IMetaGameplayInstanceFactory
    {
        private readonly IItemShopController mItemShopController;

        private readonly IAchievementService mAchievementService;

        private readonly IStaticData mStaticData;

        private readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunicationAdapter;

        private readonly IGameClientCommunicationAdapter mGameClientCommunicationAdapter;

        private readonly IUpdateDispatcher mUpdateDispatcher;

        /// <summary>
        /// Only stores references; nothing is built until InstantiateMetaGameplay is called.
        /// </summary>
        public MetaGameplayInstanceFactory(
            IItemShopController itemShopController,
            IAchievementService achievementService,
            IStaticData staticData,
            IMetaGameplayCommunicationAdapter metaGameplayCommunicationAdapter,
            IGameClientCommunicationAdapter gameClientCommunicationAdapter,
            IUpdateDispatcher updateDispatcher)
        {
            this.mItemShopController = itemShopController;
            this.mAchievementService = achievementService;
            this.mStaticData = staticData;
            this.mMetaGameplayCommunicationAdapter = metaGameplayCommunicationAdapter;
            this.mGameClientCommunicationAdapter = gameClientCommunicationAdapter;
            this.mUpdateDispatcher = updateDispatcher;
        }

        /// <summary>
        /// Each call builds a fresh DelayedRewardRepository, so delayed rewards are never shared
        /// between instances. catalogueGameName becomes the instance's game name for the loadout
        /// fill-up service. couponServiceAppKey goes to the coupon redeemer.
        /// </summary>
        public IMetaGameplayInstance InstantiateMetaGameplay(
            MetaGameplayData metaGameplayData,
            IAchievementServiceAdapter achievementServiceAdapter,
            IBuyFlowController buyFlowController,
            string catalogueGameName,
            Guid couponServiceAppKey,
            IClientMasterImageViewModel clientMasterImageViewModel)
        {
            var delayedRewardRepository = new DelayedRewardRepository();
            return new MetaGameplayInstance(metaGameplayData, this.mItemShopController, achievementServiceAdapter, this.mStaticData, this.mMetaGameplayCommunicationAdapter, this.mGameClientCommunicationAdapter, this.mUpdateDispatcher, delayedRewardRepository, buyFlowController, catalogueGameName, couponServiceAppKey, clientMasterImageViewModel);
        }
    }
}
