/*
 * Wraps an AetherShellPackage record as shop display content. Names, texts and textures are read
 * straight from the record. The ownership, loadout and trial flags are static observables with
 * fixed starting values, shared by every instance. Lock state comes from the optional shop item,
 * and lock text and icon come from the optional achievement data; both are set up once in the
 * constructor. Dispose releases only the shop item.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay.Shop;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;


namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
    public class ShellPackageContentViewModel : IShellPackageContentViewModel
    {
        /// <summary>
        /// Static, so every shell package view model returns this same observable for both IsOwned
        /// and IsOwnedLateUpdate, starting false.
        /// </summary>
        private static readonly IObservableVariable<bool> sOwnedNotUsed = new ObservableBool(false);
        /// <summary>
        /// Starts true, so every package reads as available for loadout.
        /// </summary>
        private static readonly IObservableVariable<bool> sIsAvailableForLoadoutNotUsed = new ObservableBool(true);
        /// <summary>
        /// Shared by all instances for UsedInLoadout, starting false.
        /// </summary>
        private static readonly IObservableVariable<bool> sIsUsedInLoadoutNotUsed = new ObservableBool();
        private static readonly IObservableVariable<bool> sAllInLoadoutNotUsed = new ObservableBool();

        private readonly AetherShellPackage mData;
        private readonly IBuyFlowController mBuyFlowController;

        #region Implementation of ICharacterViewModel

        public IEnumerable<StatusValue> StatusValues
        {
            get
            {
                yield break;
            }
        }


        public ThankYouPresentationData ThankYouData { get; private set; }

        public AchievementPresentationData AchievementData { get; private set; }

        /// <summary>
        /// Shared by all instances; starts false.
        /// </summary>
        private static readonly IObservableValue<bool> sIsTrialNotUsed = new ObservableBool(false);

        public IObservableValue<bool> IsTrial
        {
            get { return sIsTrialNotUsed; }
        }

        public bool IsAvailableInTutorial { get; private set; }
        public IObservableValue<bool> UsedInLoadout
        {
            get { return sIsUsedInLoadoutNotUsed; }
        }

        public IShopItemViewModel ShopData { get; private set; }

        public IObservableValue<bool> IsOwnedLateUpdate
        {
            get { return sOwnedNotUsed; }
        }

        public IObservableValue<bool> IsAvailableForLoadout
        {
            get { return sIsAvailableForLoadoutNotUsed; }
        }

        public object[] ThankYouDataParameter
        {
            get
            {
                // Builds a new array on each read and translates Name at the time of the read, not
                // once at construction.
                return new object[] {LocalizationManager.Instance.TranslateText(Name)};
            }
        }

        public IObservableValue<string> LockText { get; private set; }

        public IObservableValue<string> LockIcon { get; private set; }

        public IObservableVariable<bool> HasBeenSeen { get; private set; }

        public IObservableValue<bool> AllInLoadout
        {
            get { return sAllInLoadoutNotUsed; }
        }

        public IObservableValue<bool> IsOwned
        {
            get
            {
                // Same shared object as IsOwnedLateUpdate, so both report the same value.
                return sOwnedNotUsed;
            }
        }

        /// <summary>
        /// Returns without calling the buy flow controller or onFinishedCallback.
        /// </summary>
        public void BuyWithSoftCurrency(Action onFinishedCallback)
        {
        }

        /// <summary>
        /// Also returns without calling the buy flow controller or onFinishedCallback.
        /// </summary>
        public void BuyWithHardCurrency(Action onFinishedCallback)
        {
        }

        public void BuyWithHardCurrencyDismissalDiscount(Action onFinishedCallback)
        {
            throw new NotImplementedException("Currently only implemented for Characters");
        }

        public string BackgroundTexture
        {
            get {return mData.BackgroundTexture; }
        }

        public IContentViewModel DefaultPurchaseableContent
        {
            // A shell package is its own purchasable content.
            get { return this; }
        }

        public string CardFrameTexture
        {
            get { return mData.CardFrameTexture; }
        }

        public void MarkAsSeen()
        {
            
        }
        #endregion

        #region Implementation of IHeroViewModel

        public string Icon
        {
            get { return mData.Icon; }
        }

        public string Name
        {
            get {return mData.Name; }
        }

        public string RoleDescription
        {
            get
            {
                return mData.RoleDescription;
            }
        }

        public ulong GameLogicId
        {
            get { return mData.Id; }
        }

        /// <summary>
        /// Assigned once in the constructor from the shop item, or fixed true without one.
        /// </summary>
        public IObservableValue<bool> IsUnlocked { get; private set; }

        #endregion

        #region Implementation of IShellViewModel

        public string PackageContent
        {
            get { return mData.PackageContent; }
        }

        public string Description
        {
            get { return mData.Description; }
        }

        #endregion

        public ShellPackageContentViewModel(AetherShellPackage data, IShopItemViewModel shopItemViewModel, IBuyFlowController buyFlowController, ThankYouPresentationData thankYouData, AchievementPresentationData achievementData)
        {
            // Starts true, so the package never shows as new; MarkAsSeen does not change it.
            HasBeenSeen = new ObservableBool(true);
            mData = data;
            mBuyFlowController = buyFlowController;
            ShopData = shopItemViewModel;
            ThankYouData = thankYouData;
            AchievementData = achievementData;
            // With a shop item this is the same observable as its RequirementsFullfilled, not a
            // copy, so it changes as the requirements do. Ownership plays no part here. Without a
            // shop item it is a fresh observable fixed at true.
            IsUnlocked = ShopData != null ? ShopData.RequirementsFullfilled : new ObservableBool(true);
            // Lock text and icon are empty strings when no achievement data is given.
            LockText = new ObservableString(AchievementData != null ? AchievementData.Title : string.Empty);
            LockIcon = new ObservableString(AchievementData != null ? AchievementData.Icon : string.Empty);
        }

        public void Dispose()
        {
            // Only the shop item is released; the static observables stay shared for the life of
            // the class.
            if (ShopData != null)
                ShopData.Dispose();
        }
    }
}
