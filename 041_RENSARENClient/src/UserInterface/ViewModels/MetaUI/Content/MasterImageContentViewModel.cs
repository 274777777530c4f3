/*
 * Presents one master image as purchasable, ownable content and keeps three live flags about it in
 * step with outside state. The constructor seeds each flag from current state before or alongside
 * subscribing, so bound views start with correct values. IsCurrentlySet follows the client's
 * selected image path, IsOwned and IsOwnedLateUpdate follow inventory add and remove events, and
 * IsUnlocked is bound to the shop item's requirements together with ownership. Purchases are
 * handed to the buy flow controller along with this view model and the raw data. Dispose detaches
 * the handlers and releases the shop item and the bindings.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using JetBrains.Annotations;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.Metagameplay.Shop;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MasterImages;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;


namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
    public class MasterImageContentViewModel : IMasterImageContentViewModel
    {
        private readonly MasterImageData mData;

        /// <summary>
        /// Holds the requirements-or-owned binding built in the constructor; it is initialized
        /// there and disposed in Dispose.
        /// </summary>
        private readonly BindingRepository mBindingRepository = new BindingRepository();
        private readonly IBuyFlowController mBuyFlowController;
        private readonly IObservableVariable<bool> mIsOwned = new ObservableBool();
        private readonly IObservableValue<bool> mIsAvailableForLoadout = new ObservableBool();
        private readonly IObservableVariable<bool> mIsCurrentlySet = new ObservableBool(false);
        /// <summary>
        /// Mirrors mIsOwned but is written after it in OnOwnedItemsChanged, so its observers see a
        /// change only once IsOwned already holds the new value.
        /// </summary>
        private readonly IObservableVariable<bool> mIsOwnedLateUpdate = new ObservableBool();
        /// <summary>
        /// Stays true when no shop item is given; otherwise the constructor binds it to
        /// requirements-or-owned.
        /// </summary>
        private readonly IObservableVariable<bool> mIsUnlocked;
        private readonly IInventoryViewModel mInventory;
        private readonly IMetaGameplayController mMetaGameplayController;
        private readonly IClientMasterImageViewModel mMasterImageViewModel;

        public IObservableValue<bool> IsCurrentlySet
        {
            get { return mIsCurrentlySet; }
        }

        public bool ShouldBeVisible
        {
            get
            {
                // Each condition limits visibility only when its data flag is set. Example: with
                // ShowOnlyIfUnlocked true and no shop item the result is false even if the item is
                // owned; with both flags false it is always true.
                return (!mData.ShowOnlyIfOwned || mIsOwned.Value) &&
                         (!mData.ShowOnlyIfUnlocked || (ShopData != null && ShopData.RequirementsFullfilled.Value));
            }
        }

        public MasterImageContentViewModel(IUiConfiguration uiConfig, MasterImageData data, ThankYouPresentationData thankYou,
            AchievementPresentationData achievementData, IShopItemViewModel shopData, [NotNull] IBuyFlowController buyFlowController,
            IInventoryViewModel inventory, IMetaGameplayController metaGameplayController, IClientMasterImageViewModel masterImageViewModel)
        {
            // Starts true, so the item never shows as new; MarkAsSeen does not change it.
            HasBeenSeen = new ObservableBool(true);
            mData = data;
            mBuyFlowController = buyFlowController;
            mInventory = inventory;
            mMetaGameplayController = metaGameplayController;
            mMasterImageViewModel = masterImageViewModel;
            UiConfig = uiConfig;
            ThankYouData = thankYou;
            ShopData = shopData;
            AchievementData = achievementData;
            mInventory = inventory;

            // Subscribing and then evaluating the current path right away makes IsCurrentlySet
            // correct before the first change event arrives.
            mMasterImageViewModel.MasterImagePath.ValueChanged += CheckNewMasterImageIsThisOne;
            CheckNewMasterImageIsThisOne(mMasterImageViewModel.MasterImagePath.Value);
            // Translated once here, so the stored parameter keeps the text as it was at
            // construction.
            ThankYouDataParameter = new object[] { LocalizationManager.Instance.TranslateText(mData.Name) };
            // Seeds ownership by passing this item's own id, which gets through the id filter in
            // OnOwnedItemsChanged.
            OnOwnedItemsChanged(mData.Id);

            // Add and remove events for every inventory item reach the handler, which filters them
            // by id.
            inventory.Items.ItemAdded += OnOwnedItemsChanged;
            inventory.Items.ItemRemoved += OnOwnedItemsChanged;

            // Created after ownership is seeded; starts true and keeps that value when there is no
            // shop data.
            mIsUnlocked = new ObservableBool(true);

            LockText = new ObservableString(AchievementData != null ? AchievementData.Title : string.Empty);
            LockIcon = new ObservableString(AchievementData != null ? AchievementData.Icon : string.Empty);

            // IsUnlocked becomes requirements-fulfilled OR owned. Example: requirements false and
            // owned true gives true; both false gives false, so an owned item never shows as
            // locked.
            if (shopData != null)
                mBindingRepository.MultiBind(
                    shopData.RequirementsFullfilled,
                    mIsOwned,
                    mIsUnlocked.SetValue(),
                    ((bool achieved, bool owned) => achieved ? true : owned));

            // Called only after every binding has been registered.
            mBindingRepository.Initialize();
        }

        private void CheckNewMasterImageIsThisOne(string newImage)
        {
            // Compares the selected path with this item's Icon string using ordinary string
            // equality.
            mIsCurrentlySet.Value = newImage == mData.Icon;
        }

        private void OnOwnedItemsChanged(ulong id)
        {
            // Events for other items leave the flags untouched.
            if (id != mData.Id)
                return;
            // Ownership is asked of the metagameplay controller rather than read from the event,
            // so adds and removes are handled alike. The chained assignment sets mIsOwned first,
            // then copies the same result into mIsOwnedLateUpdate.
            mIsOwnedLateUpdate.Value = mIsOwned.Value = mMetaGameplayController.OwnsItem(mData.Id);
        }

        public IUiConfiguration UiConfig { get; private set; }

        public IEnumerable<StatusValue> StatusValues
        {
            get
            {
                yield break;
            }
        }

        public ThankYouPresentationData ThankYouData { get; private set; }

        public IShopItemViewModel ShopData { get; private set; }

        public object[] ThankYouDataParameter { get; private set; }

        public string Description
        {
            get { return mData.Description; }
        }

        public AchievementPresentationData AchievementData { get; private set; }

        /// <summary>
        /// One instance shared by every master image view model.
        /// </summary>
        private static readonly IObservableValue<bool> sIsTrialNotUsed = new ObservableBool();

        public IObservableValue<bool> IsTrial
        {
            get { return sIsTrialNotUsed; }
        }

        public bool IsAvailableInTutorial { get; private set; }

        public IObservableValue<bool> UsedInLoadout { get; private set; }

        public string Icon
        {
            get { return mData.Icon; }
        }

        public string Name
        {
            get { return mData.Name; }
        }

        public string RoleDescription
        {
            get { return string.Empty; }
        }

        public ulong GameLogicId
        {
            get { return mData.Id; }
        }

        public IObservableValue<bool> IsUnlocked
        {
            get { return  mIsUnlocked; }
        }

        public IObservableValue<string> LockText { get; private set; }

        public IObservableValue<string> LockIcon { get; private set; }

        public IObservableVariable<bool> HasBeenSeen { get; private set; }

        public IObservableValue<bool> AllInLoadout { get; private set; }

        public IObservableValue<bool> IsOwned
        {
            get { return mIsOwned; }
        }

        public IObservableValue<bool> IsOwnedLateUpdate
        {
            get { return mIsOwnedLateUpdate; }
        }

        public IObservableValue<bool> IsAvailableForLoadout
        {
            get { return mIsAvailableForLoadout; }
        }

        public void BuyWithSoftCurrency(Action onFinishedCallback)
        {
            // The purchase itself is run by the buy flow controller; this view model only supplies
            // itself, its data and the callback.
            mBuyFlowController.BuyWithSoftCurrency(this,mData,onFinishedCallback);
        }

        public void BuyWithHardCurrency(Action onFinishedCallback)
        {
            mBuyFlowController.BuyWithHardCurrency(this,mData,onFinishedCallback);
        }

        public void BuyWithHardCurrencyDismissalDiscount(Action onFinishedCallback)
        {
            throw new NotImplementedException("Currently only implemented for Characters");
        }

        public string BackgroundTexture
        {
            get { return mData.BackgroundTexture; }
        }

        public IContentViewModel DefaultPurchaseableContent
        {
            // A master image is its own purchasable content.
            get { return this; }
        }

        public string CardFrameTexture
        {
            get { return string.Empty; }
        }

        public void MarkAsSeen()
        {
            
        }

        /// <summary>
        /// Removes the same three handlers added in the constructor; otherwise the inventory and
        /// image-path sources keep this instance reachable and keep updating it.
        /// </summary>
        public void Dispose()
        {
            mInventory.Items.ItemAdded -= OnOwnedItemsChanged;
            mInventory.Items.ItemRemoved -= OnOwnedItemsChanged;
            mMasterImageViewModel.MasterImagePath.ValueChanged -= CheckNewMasterImageIsThisOne;
            // The shop item passed in is disposed together with this view model.
            if (ShopData != null)
                ShopData.Dispose();
            mBindingRepository.Dispose();
        }
    }
}
