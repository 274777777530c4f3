/*
 * Presents one skin as shop and inventory content, deriving its owned, unlocked and lock-text
 * state from the player's inventory and from optional shop data. The constructor stores its inputs
 * and subscribes to inventory additions and removals. It then seeds ownership with one immediate
 * call to OnOwnedItemsChanged, binds the ownership observables into IsUnlocked and LockText, and
 * finally initializes the binding repository. OnOwnedItemsChanged is the only method that updates
 * ownership after construction. Purchases are forwarded to the buy flow controller, and Dispose
 * undoes the inventory subscriptions and releases the shop data and bindings.
 */
using System.Collections.Generic;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay.Shop;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
    public class SkinContentViewModel : ISkinContentViewModel
    {
        private readonly IBuyFlowController mBuyFlowController;
        private readonly ThankYouPresentationData mThankYouData;
        private readonly IShopItemViewModel mShopData;
        private readonly ISkinData mSkinData;
        /// <summary>
        /// Id of the item this skin belongs to; the handler watches it alongside the skin's own id,
        /// and its presence in the inventory gates unlocking.
        /// </summary>
        private readonly ulong mOwningEntity;
        private readonly string mParentDisplayName;
        private readonly AchievementPresentationData mAchievementData;
        private readonly IInventoryViewModel mInventory;

        /// <summary>
        /// mIsOwned and mIsOwnedLateUpdate receive the same value in OnOwnedItemsChanged, but only
        /// mIsOwned feeds the unlock and lock-text bindings.
        /// </summary>
        private readonly IObservableVariable<bool> mIsOwned = new ObservableBool();
        private readonly IObservableVariable<bool> mIsOwnedLateUpdate = new ObservableBool();
        private readonly IObservableVariable<bool> mIsUnlocked;
        private readonly BindingRepository mBindingRepository;
        private readonly IObservableVariable<bool> mOwningEntityIsOwned;
        private readonly IObservableVariable<string> mLockedText;

        /// <summary>
        /// These three values let the parent's default skin count as owned without being in the
        /// inventory, when the parent item is a trial or available in the tutorial.
        /// </summary>
        private readonly ulong mParentItemDefaultSkinId;
        private readonly bool mIsParentTrial;
        private readonly bool mIsParentItemAvailableInTutorial;

        public SkinContentViewModel(ISkinData skinData, ulong owningEntity, string owningEntityLockText,
                                    IBuyFlowController buyFlowController, ThankYouPresentationData thankYouData,
                                    IShopItemViewModel shopData, AchievementPresentationData achievementData, IInventoryViewModel inventory,
                                    ulong parentItemDefaultSkinId, bool isParentTrial, bool isParentItemAvailableInTutorial, string parentDisplayName)
        {
            mParentDisplayName = parentDisplayName;
            mIsParentTrial = isParentTrial;
            mIsParentItemAvailableInTutorial = isParentItemAvailableInTutorial;

            mParentItemDefaultSkinId = parentItemDefaultSkinId;

            mBindingRepository = new BindingRepository();
            // New skin content starts out as already seen.
            HasBeenSeen = new ObservableBool(true);
            mSkinData = skinData;
            mOwningEntity = owningEntity;
            mBuyFlowController = buyFlowController;
            mThankYouData = thankYouData;
            mShopData = shopData;
            mAchievementData = achievementData;
            mInventory = inventory;

            AllInLoadout = new ObservableBool();
            IsAvailableForLoadout = new ObservableBool();

            // An empty array, so consumers get zero thank-you parameters rather than null.
            ThankYouDataParameter = new object[0];

            // Every instance shares one static observable created as false.
            IsTrial = sIsTrialNotUsed;
            IsAvailableInTutorial = false;

            // Note: Checking shop data here allows us to skip shop data for items that should always be bound to a skin.
            // Otherwise some of those skins might not be offered for purchase in any shop and couldn't be used.

            mOwningEntityIsOwned = new ObservableBool(mInventory.Items.Contains(owningEntity));
            // Adds and removes go to the same handler, which recomputes ownership from the
            // inventory rather than from the direction of the event.
            mInventory.Items.ItemAdded += OnOwnedItemsChanged;
            mInventory.Items.ItemRemoved += OnOwnedItemsChanged;
            // Seeds ownership for items already in the inventory; passing the skin's own id always
            // gets past the handler's id filter.
            OnOwnedItemsChanged(GameLogicId);

            mIsUnlocked = new ObservableBool(true);
            mLockedText = new ObservableString(owningEntityLockText);
            LockIcon = new ObservableString(string.Empty);

            // With shop data, the skin is unlocked when the parent is owned and either the shop
            // requirements are fulfilled or the skin is already owned. For example, parent owned,
            // requirements unmet and skin unowned gives locked, and owning the skin flips it to
            // unlocked.
            if (ShopData != null)
            {
                mBindingRepository.MultiBind(
                    mOwningEntityIsOwned, ShopData.RequirementsFullfilled, mIsOwned, mIsUnlocked.SetValue(),
                    (entityOwned, achieved, owned) => entityOwned && (achieved || owned));
                // The lock text is recomputed from the same three inputs.
                mBindingRepository.MultiBind(
                    mOwningEntityIsOwned, ShopData.RequirementsFullfilled, mIsOwned, mLockedText.SetValue(),
                    (entityOwned, achieved, owned) => GetLockText(entityOwned, achieved, owned, owningEntityLockText));
            }
            else
            {
                // Without shop data, unlocking follows parent ownership alone and the lock text
                // stays the constructor's owningEntityLockText.
                mBindingRepository.Bind(mOwningEntityIsOwned, mIsUnlocked.SetValue());
            }


            // Called once, after every binding above has been registered.
            mBindingRepository.Initialize();
        }

        /// <summary>
        /// Returns the achievement title only when the parent is owned, the skin is not, and
        /// achievement data exists; otherwise it returns the parent's lock text. The requirements
        /// flag is passed in but plays no part in the result.
        /// </summary>
        private string GetLockText(bool isParentEntityOwned, bool areRequirementsMet, bool isSkinOwned, string owningEntityLockText)
        {
            if (isParentEntityOwned && !isSkinOwned && AchievementData != null)
            {
                return AchievementData.Title;
            }

            return owningEntityLockText;
        }

        /// <summary>
        /// Returns early for unrelated item ids; for the skin or its parent it refreshes both
        /// parent ownership and skin ownership from the inventory.
        /// </summary>
        private void OnOwnedItemsChanged(ulong itemId)
        {
            if (itemId != GameLogicId && itemId != mOwningEntity)
            {
                return;
            }


            // Example: the parent's default skin id is 5, this skin's id is 5, and the parent is a
            // trial. The seeding call passes 5, so the skin counts as owned even when the
            // inventory lacks it.
            bool hasDefaultSkinUnlocked = mParentItemDefaultSkinId == itemId;

            mOwningEntityIsOwned.Value = mInventory.Items.Contains(mOwningEntity);
            var isOwned = mInventory.Items.Contains(GameLogicId) || (hasDefaultSkinUnlocked && mIsParentTrial) || (hasDefaultSkinUnlocked && mIsParentItemAvailableInTutorial);
            mIsOwned.Value = isOwned;
            mIsOwnedLateUpdate.Value = isOwned;
        }

        // State

        public ISkinData SkinPresentationData { get { return mSkinData; } }

        /// <summary>
        /// Removes both inventory handlers so the inventory stops calling into this instance. It
        /// then disposes the shop data given to the constructor, which this view model treats as
        /// its own, and finally the bindings.
        /// </summary>
        public void Dispose()
        {
            mInventory.Items.ItemAdded -= OnOwnedItemsChanged;
            mInventory.Items.ItemRemoved -= OnOwnedItemsChanged;
            if (ShopData != null)
            {
                ShopData.Dispose();
            }
            mBindingRepository.Dispose();
        }

        /// <summary>
        /// Yields an empty sequence, so skins expose no status values.
        /// </summary>
        public IEnumerable<StatusValue> StatusValues
        {
            get { yield break; }
        }

        public ThankYouPresentationData ThankYouData { get { return mThankYouData; } }
        public IShopItemViewModel ShopData { get { return mShopData; } }

        public string Icon { get { return mSkinData.Icon; } }

        public string Name { get { return mSkinData.DisplayName; } }

        public string RoleDescription { get { return string.Empty; } }

        /// <summary>
        /// The skin id, compared with inventory event ids in OnOwnedItemsChanged.
        /// </summary>
        public ulong GameLogicId { get { return mSkinData.Id; } }

        public IObservableValue<bool> IsUnlocked { get { return mIsUnlocked; } }

        public IObservableValue<string> LockText { get { return mLockedText; } }

        public IObservableValue<string> LockIcon { get; private set; }

        public IObservableVariable<bool> HasBeenSeen { get; private set; }

        public IObservableValue<bool> AllInLoadout { get; private set; }

        public IObservableValue<bool> IsOwned { get { return mIsOwned; } }

	    public IObservableValue<bool> IsOwnedLateUpdate { get { return mIsOwnedLateUpdate; } }

        public IObservableValue<bool> IsAvailableForLoadout { get; private set; }

        public object[] ThankYouDataParameter { get; private set; }

        public AchievementPresentationData AchievementData { get { return mAchievementData; } }

        // Currently not supported by skins
        private static readonly IObservableVariable<bool> sIsTrialNotUsed = new ObservableBool(false);
        /// <summary>
        /// Set in the constructor to the shared static observable, which is created as false.
        /// </summary>
        public IObservableValue<bool> IsTrial { get; private set; }
        public bool IsAvailableInTutorial { get; private set; }
        public IObservableValue<bool> UsedInLoadout { get; private set; }

        /// <summary>
        /// Both buy methods pass this view model, the skin data and the completion callback on to
        /// the buy flow controller.
        /// </summary>
        public void BuyWithSoftCurrency(System.Action onFinishedCallback)
        {
            mBuyFlowController.BuyWithSoftCurrency(this, mSkinData, onFinishedCallback);
        }

        public void BuyWithHardCurrency(System.Action onFinishedCallback)
        {
            mBuyFlowController.BuyWithHardCurrency(this, mSkinData, onFinishedCallback);
        }

        public void BuyWithHardCurrencyDismissalDiscount(System.Action onFinishedCallback)
        {
            throw new System.NotImplementedException();
        }

        public string BackgroundTexture { get { return string.Empty; } }
        /// <summary>
        /// A skin is its own purchasable content.
        /// </summary>
        public IContentViewModel DefaultPurchaseableContent { get { return this; } }
        public string CardFrameTexture { get { return string.Empty; } }

        public void MarkAsSeen()
        {
        }
    }
}
