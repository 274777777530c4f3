/*
 * Builds and holds the client-side objects for one account's metagameplay data: shops, inventory,
 * loadouts, aether shell drops, rewards, coupons and daily quests. The constructor seeds a random
 * number generator from the data's seed. It also builds the coupon redeemer and the daily quest
 * controller right away. Most other collaborators are created on first property access and cached
 * in fields, so later reads return the same instance. Several property pairs, one typed as a view
 * model and one as a service, share a backing field, so the UI and the transaction code work on
 * the same shop object.
 */
namespace RENSAREN.Client.Metagameplay
{
    using System;
    using System.Linq;

    using RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.RandomNumbers;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
    using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShell;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MissionBonusReward;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;
    using RENSAREN.ServerClientCommons.Metagameplay;
    using RENSAREN.ServerClientCommons.Metagameplay.AetherShell;
    using RENSAREN.ServerClientCommons.Metagameplay.DailyQuests;
    using RENSAREN.ServerClientCommons.Metagameplay.Progression;
    using RENSAREN.Client.APlayIntegration.Adapter;
    using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
    using RENSAREN.Client.Interfaces.Metagameplay;
    using RENSAREN.Client.Interfaces.Metagameplay.Progression;
    using RENSAREN.Client.Interfaces.Metagameplay.Shop;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
    using RENSAREN.Client.Metagameplay.Account;
    using RENSAREN.Client.Metagameplay.LoadoutManagment;
    using RENSAREN.Client.Metagameplay.Progression;
    using RENSAREN.Client.Metagameplay.Shop;
    using RENSAREN.Client.UserInterface.ViewModels.MetaUI;

    using Dalvevio.DataMining.Interfaces.Achievements;
    using RENSAREN.Core.Compability.Interfaces.Timing;
    using RENSAREN.Core.Compability.Logging;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

    /// <summary>
    /// Readonly fields are set in the constructor; the other fields stay null until the matching
    /// property first fills them.
    /// </summary>
    public class MetaGameplayInstance : IMetaGameplayInstance
    {
        /// <summary>
        /// Holds the account data, inventory, loadout and seed that the controllers wrap; the
        /// constructor and the lazy properties both read it.
        /// </summary>
        private readonly MetaGameplayData mMetaGameplayData;

        private readonly IItemShopController mItemShopController;

        /// <summary>
        /// Source of the catalogue names, coupons, achievements, player levels, shell rarities and
        /// mission bonus reward that the properties read.
        /// </summary>
        private readonly IStaticData mStaticData;

        private readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunicationAdapter;

        private readonly IGameClientCommunicationAdapter mGameClientCommunicationAdapter;

        private readonly IUpdateDispatcher mUpdateDispatcher;

        private readonly IAchievementServiceAdapter mAchievementServiceAdapter;

        private readonly IDelayedRewardRepository mDelayedRewardRepository;

        /// <summary>
        /// Provides the hard currency balance view model handed to every shop; it is also passed to
        /// the daily quest controller.
        /// </summary>
        private readonly IBuyFlowController mBuyFlowController;

        /// <summary>
        /// Passed to the loadout fill-up service together with the account hash.
        /// </summary>
        private readonly string mGameName;

        private ObservableAccountMetaDataController mAccountMetaDataController;

        private ObservableInventoryController mInventoryController;

        private ObservableLoadoutController mLoadoutController;

        private IMetaGameplayController mMetaGameplayController;

        /// <summary>
        /// Shared backing field of ShipShopViewModel and ShipShopService.
        /// </summary>
        private ObservableItemShopService mShipShopService;

        /// <summary>
        /// Shared by ShellPackageShopViewModel and ShellPackageShopService.
        /// </summary>
        private ObservableItemShopService mShellPackageShopViewModel;

        private IAetherShellDropManager mDropManager;

        private IShopTransactionService mShopTransactionService;

        private IAetherShellChargeProcessorService mShellChargeProcessorService;

        private IChargeCalculator mChargeCalculator;

        /// <summary>
        /// Created only through EnsureCharacterShop, so both character shop properties return this
        /// one object.
        /// </summary>
        private ObservableItemShopService mCharacterShopService;

        /// <summary>
        /// Created only through EnsureMasterImageShop, so both master image shop properties return
        /// this one object.
        /// </summary>
        private ObservableItemShopService mMasterImageShopService;

        /// <summary>
        /// Only MetaGameplayFeedback assigns this field, and it always assigns a NullFeedback.
        /// </summary>
        private IMetaGameplayFeedback mMetagameplayFeedback;

        private IShellConsumptionService mShellConsumptionService;

        private ILoadoutManagmentService mCharacterLoadoutManagmentService;

        private ILoadoutManagmentService mShipLoadoutManagmentService;

        private ILoadoutManagmentService mShellLoadoutManagmentService;

        /// <summary>
        /// Shared backing field of SkinShopService and SkinShopViewModel.
        /// </summary>
        private ObservableItemShopService mSkinShopViewModel;

        private ILoadoutFillupService mLoadoutFillService;

        /// <summary>
        /// Seeded once in the constructor and consumed by the aether shell randomizer, so every
        /// shell draw advances this same sequence.
        /// </summary>
        private readonly IRandomNumberGenerator mRandomNumberGenerator;

        /// <summary>
        /// Built in the constructor rather than lazily, so it exists from the start.
        /// </summary>
        private readonly IClientDailyQuestController mDailyQuestController;

        private PlayerLevelDataLookup mPlayerLevelDataLookup;

        private readonly IClientMasterImageViewModel mClientMasterImageViewModel;

        private IProgressionRewardProcessor mProgressionRewardProcessor;

        private ICouponRewardProcessor mCouponRewardProcessor;

        private readonly IClientCouponRedeemer mClientCouponRedeemer;

        /// <summary>
        /// Shared backing field of ShellShopService and ShellShopViewModel.
        /// </summary>
        private ObservableItemShopService mShellShopServiceViewModel;

        public MetaGameplayInstance(
            MetaGameplayData metaGameplayData,
            IItemShopController itemShopController,
            IAchievementServiceAdapter achievementServiceAdapter,
            IStaticData staticData,
            IMetaGameplayCommunicationAdapter metaGameplayCommunicationAdapter,
            IGameClientCommunicationAdapter gameClientCommunicationAdapter,
            IUpdateDispatcher updateDispatcher,
            IDelayedRewardRepository delayedRewardRepository,
            IBuyFlowController buyFlowController,
            string gameName,
            Guid couponSystemAppKey,
            IClientMasterImageViewModel clientMasterImageViewModel)
        {
            this.mClientMasterImageViewModel = clientMasterImageViewModel;
            this.mDelayedRewardRepository = delayedRewardRepository;
            this.mBuyFlowController = buyFlowController;
            this.mGameName = gameName;
            this.mMetaGameplayData = metaGameplayData;
            this.mItemShopController = itemShopController;
            this.mAchievementServiceAdapter = achievementServiceAdapter;
            this.mStaticData = staticData;
            this.mMetaGameplayCommunicationAdapter = metaGameplayCommunicationAdapter;
            this.mGameClientCommunicationAdapter = gameClientCommunicationAdapter;
            this.mUpdateDispatcher = updateDispatcher;
            // The generator must exist before UpdateSeed below; the drop manager later reuses this
            // instance, so shell drops follow the account's seed.
            this.mRandomNumberGenerator = new XORShiftRandomNumberGenerator();

            var seedsPackage = mMetaGameplayData.Seed.ToSeedPackage();
            Logger.Info("AetherShellDropManager seedsPackage: {0}", seedsPackage);
            this.mRandomNumberGenerator.UpdateSeed(seedsPackage);

            // Reading CouponRewardProcessor here already builds the progression reward processor,
            // the account metadata controller and the inventory controller. For that reason,
            // mMetaGameplayData and mStaticData must be assigned before this line.
            this.mClientCouponRedeemer = new ClientCouponRedeemer(this.mMetaGameplayCommunicationAdapter, CouponRewardProcessor, mStaticData.StaticMetagameplayData.Coupons, couponSystemAppKey);
            // The daily quest persistence is given the static metagameplay data and this account's
            // metagameplay data; the controller also gets the static achievement list.
            this.mDailyQuestController = new ClientDailyQuestController(new DailyQuestPersistence(mStaticData.StaticMetagameplayData, AccountMetagameplayData), metaGameplayCommunicationAdapter, buyFlowController, achievementServiceAdapter, mStaticData.StaticMetagameplayData.Achievements);
        }

        public IClientCouponRedeemer ClientCouponRedeemer
        {
            get
            {
                return this.mClientCouponRedeemer;
            }
        }

        public IClientMasterImageViewModel ClientMasterImageViewModel
        {
            get
            {
                return this.mClientMasterImageViewModel;
            }
        }

        public IAccountMetagameplayData AccountMetagameplayData
        {
            get
            {
                return this.mMetaGameplayData.AccountMetaGameplay;
            }
        }

        public IShopTransactionService ShopTransactionService
        {
            get
            {
                // Building the transaction service forces creation of all six shops, the
                // metagameplay controller and a new shell package processor. Once a purchase path
                // is used, every shop exists.
                return this.mShopTransactionService ?? (this.mShopTransactionService = new ShopTransactionService(MetaGameplayController, ShellPackageProcessor, ShellPackageShopService, ShipShopService, CharacterShopService, AchievementServiceAdapter, MasterImageShopService, MetaGameplayFeedback, mStaticData, SkinShopService, ShellShopService));
            }
        }

        public IItemShopViewModel ShipShopViewModel
        {
            get
            {
                // Uses the same field as ShipShopService, so whichever property is read first
                // creates the shop and both then return it.
                return mShipShopService ?? (mShipShopService = new ObservableItemShopService(mItemShopController, ShopItemViewModelFactory, AchievementServiceAdapter, ShipCatalogueName, mBuyFlowController.HardCurrencyBalanceViewModel));
            }
        }

        public ILoadoutFillupService LoadoutFillService
        {
            get
            {
                // Wired to the character loadout service and the static character list. The
                // account hash is read from the adapter only at first access and kept in the
                // service.
                return mLoadoutFillService ?? (mLoadoutFillService = new LoadoutFillupService(
                                                                         ItemShopController,
                                                                         LoadoutController,
                                                                         InventoryController,
                                                                         CharacterLoadoutManagmentService,
                                                                         StaticGameData.Instance.Characters,
                                                                         this.mMetaGameplayCommunicationAdapter.AccountHash,
                                                                         this.mGameName));
            }
        }

        public IItemShopViewModel MasterImageShopViewModel
        {
            get
            {
                // Creates the shared master image shop if needed before returning it.
                EnsureMasterImageShop();
                return mMasterImageShopService;
            }
        }

        /// <summary>
        /// Creates the master image shop once; both master image properties call this so they
        /// return the same instance.
        /// </summary>
        private void EnsureMasterImageShop()
        {
            if (mMasterImageShopService == null)
            {
                mMasterImageShopService = new ObservableItemShopService(mItemShopController, ShopItemViewModelFactory, AchievementServiceAdapter, MasterImageCatalogueName, mBuyFlowController.HardCurrencyBalanceViewModel);
            }
        }

        public IItemShopViewModel CharacterShopViewModel
        {
            get
            {
                EnsureCharacterShop();
                return mCharacterShopService;
            }
        }

        /// <summary>
        /// Creates the character shop once; both character properties call this so they return the
        /// same instance.
        /// </summary>
        private void EnsureCharacterShop()
        {
            if (mCharacterShopService == null)
            {
                mCharacterShopService = new ObservableItemShopService(
                    mItemShopController,
                    ShopItemViewModelFactory,
                    AchievementServiceAdapter,
                    ChampionCatalogueName,
                    mBuyFlowController.HardCurrencyBalanceViewModel);
            }
        }

        private IMetaGameplayFeedback MetaGameplayFeedback
        {
            get
            {
                // No other assignment to the field exists, so the feedback given to the
                // transaction service is a NullFeedback.
                return this.mMetagameplayFeedback ?? (this.mMetagameplayFeedback = new NullFeedback());
            }
        }

        private string MasterImageCatalogueName
        {
            get
            {
                return this.mStaticData.StaticMetagameplayData.ShopInformation.MasterImageCatalogueName;
            }
        }

        public ShellRarityContainer AetherShellRarities
        {
            get
            {
                // Read from static data on every access rather than cached.
                return this.mStaticData.StaticMetagameplayData.AetherShellRarities;
            }
        }

        private string ChampionCatalogueName
        {
            get
            {
                return this.mStaticData.StaticMetagameplayData.ShopInformation.ChampionShopName;
            }
        }

        private string ShellCatalogueName
        {
            get
            {
                return this.mStaticData.StaticMetagameplayData.ShopInformation.ShellCatalogueName;
            }
        }

        public IItemShopViewModel ShellPackageShopViewModel
        {
            get
            {
                // Shares its field with ShellPackageShopService, so both return the same shop.
                return this.mShellPackageShopViewModel ?? (this.mShellPackageShopViewModel = new ObservableItemShopService(this.mItemShopController, ShopItemViewModelFactory, AchievementServiceAdapter, ShellPackageCatalogueName, mBuyFlowController.HardCurrencyBalanceViewModel));
            }
        }

        public IProgressionRewardProcessor ProgressionRewardProcessor
        {
            get
            {
                // The visitor applies rewards to the account metadata and the inventory
                // controller; building it creates those controllers if they do not exist yet.
                return mProgressionRewardProcessor
                    ?? (mProgressionRewardProcessor = new ProgressionRewardProcessor(new ClientProgressionRewardVisitor(AccountMetagameplayData, ((IMetaGameplayInstance)this).AccountMetaDataController, InventoryController)));
            }
        }

        public ICouponRewardProcessor CouponRewardProcessor
        {
            get
            {
                // Coupon rewards go through the progression reward processor, and the static
                // coupon table is passed alongside it.
                return mCouponRewardProcessor
                    ?? (mCouponRewardProcessor = new CouponRewardProcessor(ProgressionRewardProcessor, mStaticData.StaticMetagameplayData.Coupons));
            }
        }

        public IItemShopService ShipShopService
        {
            get
            {
                // Same field and construction as ShipShopViewModel.
                return this.mShipShopService ?? (this.mShipShopService = new ObservableItemShopService(this.mItemShopController, ShopItemViewModelFactory, AchievementServiceAdapter, ShipCatalogueName, mBuyFlowController.HardCurrencyBalanceViewModel));
            }
        }

        public IItemShopService CharacterShopService
        {
            get
            {
                EnsureCharacterShop();
                return mCharacterShopService;
            }
        }

        public IItemShopService MasterImageShopService
        {
            get
            {
                EnsureMasterImageShop();
                return mMasterImageShopService;
            }
        }

        public IItemShopService ShellPackageShopService
        {
            get
            {
                // Same field and construction as ShellPackageShopViewModel.
                return this.mShellPackageShopViewModel ?? (this.mShellPackageShopViewModel = new ObservableItemShopService(this.mItemShopController, ShopItemViewModelFactory, AchievementServiceAdapter, ShellPackageCatalogueName, mBuyFlowController.HardCurrencyBalanceViewModel));
            }
        }

        public IItemShopService ShellShopService
        {
            get
            {
                // Same field and construction as ShellShopViewModel.
                return this.mShellShopServiceViewModel
                       ?? (this.mShellShopServiceViewModel =
                           new ObservableItemShopService(this.mItemShopController, ShopItemViewModelFactory, AchievementServiceAdapter, ShellCatalogueName, this.mBuyFlowController.HardCurrencyBalanceViewModel));
            }
        }

        public IItemShopViewModel ShellShopViewModel
        {
            get
            {
                return this.mShellShopServiceViewModel
                       ?? (this.mShellShopServiceViewModel =
                           new ObservableItemShopService(this.mItemShopController, ShopItemViewModelFactory, AchievementServiceAdapter, ShellCatalogueName, this.mBuyFlowController.HardCurrencyBalanceViewModel));
            }
        }

        public IItemShopService SkinShopService
        {
            get
            {
                // Same field and construction as SkinShopViewModel.
                return mSkinShopViewModel ?? (mSkinShopViewModel = new ObservableItemShopService(mItemShopController, ShopItemViewModelFactory, AchievementServiceAdapter, SkinCatalogueName, mBuyFlowController.HardCurrencyBalanceViewModel));
            }
        }

        public IItemShopViewModel SkinShopViewModel
        {
            get
            {
                return mSkinShopViewModel ?? (mSkinShopViewModel = new ObservableItemShopService(mItemShopController, ShopItemViewModelFactory, AchievementServiceAdapter, SkinCatalogueName, mBuyFlowController.HardCurrencyBalanceViewModel));
            }
        }

        public IItemShopController ItemShopController
        {
            get
            {
                return this.mItemShopController;
            }
        }

        public IMetaGameplayController MetaGameplayController
        {
            get
            {
                // Combines the account metadata, inventory and loadout controllers with static
                // data. Each of the three loadout managment services below wraps this single
                // instance.
                return mMetaGameplayController ?? (mMetaGameplayController = new MetaGameplayController(AccountMetaDataControllerAndViewModel, InventoryController, LoadoutController, mStaticData));
            }
        }

        private ObservableAccountMetaDataController AccountMetaDataControllerAndViewModel
        {
            get
            {
                // One object acts as both controller and view model for account metadata, so
                // changes made through the controller reach the UI through that same instance.
                return mAccountMetaDataController ?? (mAccountMetaDataController = new ObservableAccountMetaDataController(mMetaGameplayData.AccountMetaGameplay));
            }
        }

        /// <summary>
        /// Explicit interface member that exposes the private observable controller through the
        /// interface type.
        /// </summary>
        IAccountMetaDataController IMetaGameplayInstance.AccountMetaDataController
        {
            get
            {
                return AccountMetaDataControllerAndViewModel;
            }
        }

        private ObservableInventoryController InventoryController
        {
            get
            {
                // The inventory learns which item ids are aether shells by taking the Id of each
                // aether shell activity in the globals. The static game data singleton supplies
                // the unique item metadata extractor.
                return mInventoryController ?? (mInventoryController = new ObservableInventoryController(this.mMetaGameplayData.Inventory, new UniqueItemMetadataExtractor(StaticGameData.Instance), this.mStaticData.Globals.Activities.AetherShells.Select(a => a.Id)));
            }
        }

        IInventoryController IMetaGameplayInstance.InventoryController
        {
            get
            {
                return InventoryController;
            }
        }

        public ILoadoutManagmentService CharacterLoadoutManagmentService
        {
            get
            {
                // Pairs a communication service on the adapter with a local service on the shared
                // metagameplay controller.
                return this.mCharacterLoadoutManagmentService ?? (this.mCharacterLoadoutManagmentService = new CompositeLoadoutManagmentService(new CharacterLoadoutManagmentCommunicationService(this.mMetaGameplayCommunicationAdapter), new CharacterLoadoutManagmentService(MetaGameplayController)));
            }
        }

        public ILoadoutManagmentService ShipLoadoutManagmentService
        {
            get
            {
                // Same composite shape as the character service, for ships.
                return this.mShipLoadoutManagmentService ?? (this.mShipLoadoutManagmentService = new CompositeLoadoutManagmentService(new ShipLoadoutManagmentCommunicationService(this.mMetaGameplayCommunicationAdapter), new ShipLoadoutManagmentService(MetaGameplayController)));
            }
        }

        public ILoadoutManagmentService ShellLoadoutManagmentService
        {
            get
            {
                // Same composite shape as the character service, for shells.
                return this.mShellLoadoutManagmentService ?? (this.mShellLoadoutManagmentService = new CompositeLoadoutManagmentService(new ShellLoadoutManagmentCommunicationService(this.mMetaGameplayCommunicationAdapter), new ShellLoadoutManagmentService(MetaGameplayController)));
            }
        }

        public IBuyFlowController BuyFlowController
        {
            get
            {
                return this.mBuyFlowController;
            }
        }

        public ILoadoutController LoadoutController
        {
            get
            {
                // Shares mLoadoutController with LoadoutViewModel.
                return mLoadoutController ?? (mLoadoutController = new ObservableLoadoutController(mMetaGameplayData.Loadout, mStaticData.PresentationData.AllAgents));
            }
        }

        public IAccountMetaDataViewModel AccountMetaDataViewModel
        {
            get
            {
                // Same object as the account metadata controller.
                return AccountMetaDataControllerAndViewModel;
            }
        }

        public IInventoryViewModel InventoryViewModel
        {
            get
            {
                // Same object as the inventory controller.
                return InventoryController;
            }
        }

        public ILoadoutViewModel LoadoutViewModel
        {
            get
            {
                return mLoadoutController ?? (mLoadoutController = new ObservableLoadoutController(mMetaGameplayData.Loadout, mStaticData.PresentationData.AllAgents));
            }
        }

        public IShopItemViewModelFactory ShopItemViewModelFactory
        {
            get
            {
                // Not cached: each read returns a new factory, so every shop built above gets its
                // own factory bound to the account metadata view model.
                return new ShopItemViewModelFactory(AccountMetaDataViewModel, mAchievementServiceAdapter);
            }
        }

        public IAetherShellPackageProcessor ShellPackageProcessor
        {
            get
            {
                // Returns a new processor on each read, but all of them use the cached drop
                // manager and therefore the one seeded generator.
                return new AetherShellPackageProcessor(mStaticData.StaticMetagameplayData, AetherShellDropManager);
            }
        }

        public IMissionBonusReward MissionBonusReward
        {
            get
            {
                return mStaticData.StaticMetagameplayData.MissionBonusReward;
            }
        }

        public IPlayerLevelDataLookup PlayerLevelDataLookup
        {
            get
            {
                // The qualified name selects the ServerClientCommons type, built from the static
                // player level table.
                return mPlayerLevelDataLookup ?? (mPlayerLevelDataLookup = new ServerClientCommons.Metagameplay.Progression.PlayerLevelDataLookup(mStaticData.StaticMetagameplayData.PlayerLevels));
            }
        }

        public IAetherShellDropManager AetherShellDropManager
        {
            get
            {
                // The drop manager is built once. Its randomizer draws from the constructor-seeded
                // generator, and its filter gets the static metagameplay data and the achievement
                // adapter.
                if (this.mDropManager == null)
                {
                    var aetherShellRandomizer = new AetherShellRandomizer(this.mRandomNumberGenerator);
                    var aetherShellFilter = new AetherShellFilter(this.mStaticData.StaticMetagameplayData, AchievementServiceAdapter);
                    this.mDropManager = new AetherShellDropManager(aetherShellRandomizer, aetherShellFilter);
                }
                return this.mDropManager;
            }
        }

        public IAchievementServiceAdapter AchievementServiceAdapter
        {
            get
            {
                return this.mAchievementServiceAdapter;
            }
        }

        private string ShipCatalogueName
        {
            get
            {
                return this.mStaticData.StaticMetagameplayData.ShopInformation.ShipCatalogueName;
            }
        }

        private string ShellPackageCatalogueName
        {
            get
            {
                return this.mStaticData.StaticMetagameplayData.ShopInformation.ShellPackageCatalogueName;
            }
        }

        private string SkinCatalogueName
        {
            get
            {
                return this.mStaticData.StaticMetagameplayData.ShopInformation.SkinCatalogueName;
            }
        }

        public IDelayedRewardRepository DelayedRewardRepository
        {
            get
            {
                return this.mDelayedRewardRepository;
            }
        }

        public IClientDailyQuestController DailyQuestController
        {
            get
            {
                return this.mDailyQuestController;
            }
        }
    }
}
