/*
 * Builds each kind of shop content view model manager on first request and caches it: ships,
 * characters, skins, master images, all shells and four shell subsets. Each manager is given a
 * shop view model, a list of static data, an id selector and a factory that turns one data item
 * plus its shop item into a view model. The ship and character factories call GetSkins and look up
 * their skins by id, which ties them to the skin manager. Loaded waits for skins first, then for
 * characters, ships and all shells together. Dispose does nothing.
 */
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Shop.Shared.DataTransferObjects;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Metagameplay.Shop;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

using System;
using System.Linq;

using RENSAREN.Core.Compability.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MasterImages;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using Categories = RENSAREN.ServerClientCommons.Interfaces.Gameworld.GameLogicIDs.Categories;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
    public class ContentViewModelPool : IContentViewModelPool
    {
        // DEPENDENCY INJECTION   /////////////////////////////////////////////////////////////////////////////////////////

        private readonly IStaticGameData mData;

        private readonly IStaticData mStaticData;

        private readonly IMetaGameplayInstance mMetaGameplayInstance;

        private readonly IBuyFlowController mBuyFlowController;

        private readonly IClientMasterImageViewModel mMasterImageViewModel;

        private readonly BaseConfiguration mBaseConfiguration;

        private readonly RotationInformationDto mRotationInformationDto;

        private readonly IUniqueItemMetadataExtractor mMetadataExtractor;

        private readonly IObservableValue<bool> mTutorialFinished;

        private readonly PaymentModelConfig mPaymentModelConfig;

        /// <summary>
        /// Cached promise behind Loaded; null until Loaded is first read, so the loading chain is
        /// built once.
        /// </summary>
        private Promise<Nothing> mLoadedQueue;
        /// <summary>
        /// Manager caches, each null until its getter first runs and then reused on every later
        /// call.
        /// </summary>
        private IContentViewModelManager<IShipContentViewModel> mShips;
        private IContentViewModelManager<ICharacterContentViewModel> mCharacters;
        private IContentViewModelManager<IShellContentViewModel> mShells;
        /// <summary>
        /// The four shell subsets are cached separately from mShells, so each is its own manager
        /// over a filtered list.
        /// </summary>
        private IContentViewModelManager<IShellContentViewModel> mAttackShells;
        private IContentViewModelManager<IShellContentViewModel> mSupportShells;
        private IContentViewModelManager<IShellContentViewModel> mAetherShells;
        private IContentViewModelManager<IShellContentViewModel> mTrickShells;
        private IContentViewModelManager<IShellPackageContentViewModel> mShellPackages;
        private IContentViewModelManager<IMasterImageContentViewModel> mMasterImages;
        private IContentViewModelManager<ISkinContentViewModel> mSkins;

        public ContentViewModelPool(BaseConfiguration baseConfiguration, IStaticGameData data, IStaticData staticData, IMetaGameplayInstance metaGameplayInstance,
            IBuyFlowController buyFlowController, IClientMasterImageViewModel masterImageViewModel, RotationInformationDto rotationInformationDto,
            IUniqueItemMetadataExtractor metadataExtractor, IObservableValue<bool> tutorialFinished, PaymentModelConfig paymentModelConfig)
        {
            mTutorialFinished = tutorialFinished;
            mPaymentModelConfig = paymentModelConfig;
            mRotationInformationDto = rotationInformationDto;
            mMetadataExtractor = metadataExtractor;
            mBaseConfiguration = baseConfiguration;
            mData = data;
            mStaticData = staticData;
            mMetaGameplayInstance = metaGameplayInstance;
            mBuyFlowController = buyFlowController;
            mMasterImageViewModel = masterImageViewModel;
        }

        public Promise<Nothing> Loaded
        {
            get
            {
                // Later reads return the same promise, even if it is still pending.
                if (mLoadedQueue != null) return mLoadedQueue;

                mLoadedQueue = new Promise<Nothing>();
                // Skins must load before the rest, because ship and character view models look up
                // skin view models. Once the skin promise resolves, characters, ships and all
                // shells are awaited together as one JoinPromise. GetCharacters and GetShips run
                // inside the lambda, so they create their managers then if nothing created them
                // earlier. mLoadedQueue is passed to FollowedBy as its second argument.
                GetSkins().Loaded.FollowedBy(_ => new JoinPromise<Nothing, Nothing>(__ => new Nothing(), GetCharacters().Loaded, GetShips().Loaded, Shells.Loaded), mLoadedQueue);
                return mLoadedQueue;
            }
        }

        // SHIPS   ////////////////////////////////////////////////////////////////////////////////////////////////////////

        public IContentViewModelManager<IShipContentViewModel> Ships => GetShips();

        private IContentViewModelManager<IShipContentViewModel> GetShips()
        {
            // Ships take only cores that pass Available(), keyed by core Id, with prices from
            // ShipShopViewModel.
            return mShips ?? (mShips = new ShopDependendContentViewModelManager<ICoreData, IShipContentViewModel>(mMetaGameplayInstance.ShipShopViewModel,
                mData.Cores.Available(),
                d => d.Id, CreateShipContentViewModel));
        }

        private ShipContentViewModel CreateShipContentViewModel(ICoreData coreData, IShopItemViewModel shopData)
        {
            // True when a current rotation item's Identifier, parsed as a ulong, equals the core
            // Id. For example, identifier "42" matches core 42. ulong.Parse throws on an
            // identifier that is not a number.
            var seeInStoreExtension = mRotationInformationDto.CurrentItems.FirstOrDefaultAotCompatible(c => ulong.Parse(c.Identifier) == coreData.Id) != null;

            var allSkinViewModels = GetSkins();
            // Each skin listed on the core is fetched by Id through the skin manager, so building
            // a ship can create the skin manager first.
            var allSkins = coreData.Skins.Select(s => allSkinViewModels.Get(s.Id)).ToList();

            return new ShipContentViewModel(coreData, shopData, mMetaGameplayInstance.LoadoutViewModel, mMetaGameplayInstance.InventoryViewModel, mBuyFlowController, GetAchievement(shopData), seeInStoreExtension, mTutorialFinished, allSkins, mMetaGameplayInstance.ShipLoadoutManagmentService, mMetaGameplayInstance.InventoryController);
        }

        public IContentViewModelManager<ICharacterContentViewModel> Characters => GetCharacters();

        private IContentViewModelManager<ICharacterContentViewModel> GetCharacters()
        {
            return mCharacters ?? (mCharacters = new ShopDependendContentViewModelManager<ICharacterData, ICharacterContentViewModel>(mMetaGameplayInstance.CharacterShopViewModel,
                mData.Characters.Available(),
                c => c.Id, CreateCharacterContentViewModel));
        }

        private IContentViewModelManager<ISkinContentViewModel> GetSkins()
        {
            // Unlike ships and characters, skins take all of mData.Skins with no Available filter.
            return mSkins ?? (mSkins = new ShopDependendContentViewModelManager<ISkinData, ISkinContentViewModel>(mMetaGameplayInstance.SkinShopViewModel,
                mData.Skins,
                c => c.Id, CreateSkinContentViewModel));
        }

        private ISkinContentViewModel CreateSkinContentViewModel(ISkinData skinData, IShopItemViewModel shopItemViewModel)
        {
            var parentItem = mMetadataExtractor.FindItemBelongingToSkin(skinData.Id);
            // A skin whose owning item cannot be found gets null instead of a view model.
            if (!parentItem.HasValue) return null;

            // The owning item's id is cast to int to look up its agent presentation, and that
            // agent's DefaultSkin is passed to the view model.
            var defaultSkinIdOfParent = mStaticData.PresentationData.Agents((int) parentItem.Value).DefaultSkin;

            var isCharacter = false;
            var parentName = string.Empty;

            // SingleOrDefault throws if two characters, or two cores, share the owning id, and
            // returns null if none does.
            ICharacterData parentCharacter = mData.Characters.SingleOrDefault(c => c.Id == parentItem.Value);
            ICoreData parentCore = mData.Cores.SingleOrDefault(c => c.Id == parentItem.Value);
            // The owner is checked as a character first. isCharacter takes the owner's
            // IsAvailableInTutorial value. parentName is set only for a character, so a core owner
            // leaves it empty.
            if (parentCharacter != null)
            {
                isCharacter = parentCharacter.IsAvailableInTutorial;
                parentName = parentCharacter.DisplayName;
            }
            else if (parentCore != null)
                isCharacter = parentCore.IsAvailableInTutorial;

            // Unlike ships, this rotation check uses the owning item's id, not the skin's own id.
            var seeInStoreExtension = mRotationInformationDto.CurrentItems.FirstOrDefaultAotCompatible(c => ulong.Parse(c.Identifier) == parentItem.Value) != null;
            
            return new SkinContentViewModel(skinData, parentItem.Value, mMetadataExtractor.GetInventoryLockTextFor(parentItem.Value), mBuyFlowController, mStaticData.PresentationData.ThankYou(skinData.ThankYouData), shopItemViewModel,
                GetAchievement(shopItemViewModel), mMetaGameplayInstance.InventoryViewModel, defaultSkinIdOfParent, seeInStoreExtension, isCharacter, parentName);
        }

        private CharacterContentViewModel CreateCharacterContentViewModel(ICharacterData characterData, IShopItemViewModel shopItemViewModel)
        {
            var allSkinViewModels = GetSkins();
            var allSkins = characterData.Skins.Select(s => allSkinViewModels.Get(s.Id)).ToList();

            // Characters also require PaymentModelConfig.ShowChampionRotation. Because &&
            // short-circuits, the rotation list is not scanned when that flag is off.
            bool seeInStoreExtension = mPaymentModelConfig.ShowChampionRotation && mRotationInformationDto.CurrentItems.FirstOrDefaultAotCompatible(c => ulong.Parse(c.Identifier) == characterData.Id) != null;

            return new CharacterContentViewModel(characterData, shopItemViewModel, mMetaGameplayInstance, mBuyFlowController,
                GetAchievement(shopItemViewModel), seeInStoreExtension, mTutorialFinished, allSkins);
        }

        public IContentViewModelManager<IMasterImageContentViewModel> MasterImages => GetMasterImages();

        private IContentViewModelManager<IMasterImageContentViewModel> GetMasterImages()
        {
            // Master images come from StaticMetagameplayData instead of mData, and their factory
            // is written inline.
            return mMasterImages ?? (mMasterImages = new ShopDependendContentViewModelManager<MasterImageData, IMasterImageContentViewModel>(mMetaGameplayInstance.MasterImageShopViewModel,
                mStaticData.StaticMetagameplayData.MasterImages,
                m => m.Id,
                (data, shopData) => new MasterImageContentViewModel(mBaseConfiguration.UI, data, GetThankYou(data.ThankYouData), GetAchievement(shopData), shopData, mBuyFlowController, mMetaGameplayInstance.InventoryViewModel, mMetaGameplayInstance.MetaGameplayController, mMasterImageViewModel)));
        }

        // SHELLS   ///////////////////////////////////////////////////////////////////////////////////////////////////////

        public IContentViewModelManager<IShellContentViewModel> Shells => GetShells(ref mShells, s => true);

        /// <summary>
        /// Each subset keeps only shells whose Category.Id equals one category constant, and passes
        /// its own field by ref so it is cached there.
        /// </summary>
        public IContentViewModelManager<IShellContentViewModel> AttackShells => GetShells(ref mAttackShells, s => s.Category.Id == Categories.AetherShellAttack);

        public IContentViewModelManager<IShellContentViewModel> SupportShells => GetShells(ref mSupportShells, s => s.Category.Id == Categories.AetherShellSupport);

        public IContentViewModelManager<IShellContentViewModel> AetherShells => GetShells(ref mAetherShells, s => s.Category.Id == Categories.AetherShellAether);

        public IContentViewModelManager<IShellContentViewModel> TrickShells => GetShells(ref mTrickShells, s => s.Category.Id == Categories.AetherShellTrick);

        /// <summary>
        /// Passing the field by ref lets one method fill whichever cache field the caller names.
        /// Where(filter) is deferred, so the filter runs only when the manager enumerates the
        /// sequence.
        /// </summary>
        private IContentViewModelManager<IShellContentViewModel> GetShells(ref IContentViewModelManager<IShellContentViewModel> shells, Func<ISkillData, bool> filter)
        {
            return shells ?? (shells = new ShopDependendContentViewModelManager<ISkillData, IShellContentViewModel>(mMetaGameplayInstance.ShellShopViewModel,
                mData.AetherShells.Where(filter),
                d => d.Id,
                (data, shopData) => new ShellContentViewModel(mMetaGameplayInstance.InventoryViewModel, mMetaGameplayInstance.LoadoutViewModel, data, shopData, mBuyFlowController, GetThankYou(data.ThankYouData), GetAchievement(shopData))));
        }

        private AchievementPresentationData GetAchievement(IShopItemViewModel shopData)
        {
            // Returns null when there is no shop item or it has no requirement. Otherwise its
            // AchievementPresentationId is cast to int for the lookup.
            return shopData != null && shopData.HasRequirement ? mStaticData.PresentationData.Achievements((int) shopData.AchievementPresentationId) : null;
        }

        private ThankYouPresentationData GetThankYou(ulong id)
        {
            return mStaticData.PresentationData.ThankYou(id);
        }

        /// <summary>
        /// Empty body: the cached managers are not disposed here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
