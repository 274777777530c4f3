/*
 * Presents one ship as a shop and loadout card, combining static ship data with live inventory,
 * unseen-item and loadout state. The constructor saves its inputs, computes initial ownership,
 * subscribes to inventory and loadout events, picks the starting skin and binds the unlock flag.
 * Each of those events funnels into private updaters that recompute the owned, trial,
 * loadout-availability and seen observables, and Dispose removes the same subscriptions.
 * SetCurrentSkin changes the previewed skin and, when allowed, also writes it to the loadout
 * through the management service.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using JetBrains.Annotations;
using RENSAREN.Client.Interfaces.Metagameplay.Shop;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Metagameplay;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.Client.UserInterface.Observables;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
    public class ShipContentViewModel : IShipContentViewModel
    {
        /// <summary>
        /// Private writable backing observables, exposed read-only through the matching properties
        /// and rewritten only by the private update methods.
        /// </summary>
        private readonly IObservableVariable<bool> mIsOwned = new ObservableBool();
        private readonly IObservableVariable<bool> mIsTrial = new ObservableBool();
        private readonly IObservableVariable<bool> mIsAvailableForLoadout = new ObservableBool();
        private readonly IObservableVariable<bool> mAllInLoadout = new ObservableBool();
        private readonly IObservableVariable<bool> mIsOwnedLateUpdate = new ObservableBool();
        private readonly IObservableVariable<ISkinContentViewModel> mCurrentSkin = new ObservableSkinContentViewModel();
        private readonly IObservableVariable<ISkinContentViewModel> mLoadoutSkin = new ObservableSkinContentViewModel();

        public ShipContentViewModel(
            ICoreData shipData,
            IShopItemViewModel shopData,
            ILoadoutViewModel loadout,
            IInventoryViewModel inventoryViewModel,
            IBuyFlowController buyFlowController,
            AchievementPresentationData achievementData,
            bool isTrial,
            IObservableValue<bool> tutorialFinished,
            IEnumerable<ISkinContentViewModel> skinContentViewModels,
            ILoadoutManagmentService shipLoadoutManagmentService,
            IInventoryController inventoryController)
        {
            // Ship data, the tutorial flag and IsAvailableInTutorial must be assigned before the
            // OnOwnedItemsChanged call below, because it reads GameLogicId and
            // UpdateAvailabilityForLoadoutAndTrialStatus reads all three.
            mBindingRepository = new BindingRepository();
            // Seen by default; only ids in the unseen set turn it false.
            HasBeenSeen = new ObservableBool(true);
            mTutorialFinished = tutorialFinished;
            mSkinContentViewModels = skinContentViewModels;
            mShipLoadoutManagmentService = shipLoadoutManagmentService;
            mInventoryController = inventoryController;
            mShipData = shipData;
            mLoadout = loadout;
            mInventoryViewModel = inventoryViewModel;
            mBuyFlowController = buyFlowController;
            ShopData = shopData;
            mIsTrialInternal = isTrial;
            IsAvailableInTutorial = shipData.IsAvailableInTutorial;
            // Computes initial ownership directly, because the ItemAdded subscription only reports
            // later changes.
            OnOwnedItemsChanged(shipData.Id);
            var assignedLoadoutItem = mLoadout.Ship.Value;

            mInventoryViewModel.UnseenChanges.ItemAdded += HandleUnseenChangeAdded;
            mInventoryViewModel.UnseenChanges.ItemRemoved += HandleUnseenChangeRemoved;
            // Runs the added-handler over the ids already in the unseen set, so a ship that was
            // unseen before construction starts with HasBeenSeen false.
            mInventoryViewModel.UnseenChanges.Apply(HandleUnseenChangeAdded);
            mInventoryViewModel.Items.ItemAdded += OnOwnedItemsChanged;
            mInventoryViewModel.Items.ItemRemoved += OnOwnedItemsChanged;
            mLoadout.Ship.ValueChanged += ItemsInLoadoutChanged;

            AchievementData = achievementData;

            // Starts from the default skin and takes the loadout's skin only when the loadout
            // holds this ship with a nonzero skin id; for example, SkinId 7 selects skin 7, while
            // SkinId 0 keeps the default. If no skin view model matches, both skins are null.
            ulong skinId = shipData.DefaultSkin.Id;
            if (assignedLoadoutItem != null && assignedLoadoutItem.TemplateId == shipData.Id)
            {
                if (assignedLoadoutItem.SkinId.Value != 0)
                {
                    skinId = (ulong)assignedLoadoutItem.SkinId.Value;
                }
            }
            var currentSkin = mSkinContentViewModels.FirstOrDefaultAotCompatible(s => s.GameLogicId == skinId);
            mCurrentSkin.Value = currentSkin;
            mLoadoutSkin.Value = currentSkin;
            // Runs the loadout handler once by hand to set AllInLoadout and the availability and
            // trial flags from the current loadout.
            ItemsInLoadoutChanged(assignedLoadoutItem);

            // Unlocked by default; with shop data, the binding keeps it equal to "requirements
            // fulfilled or owned", so owning the ship unlocks it even when the requirements are
            // unmet.
            mIsUnlocked = new ObservableBool(true);
            LockText = new ObservableString(AchievementData != null ? AchievementData.Title : string.Empty);
            LockIcon = new ObservableString(AchievementData != null ? AchievementData.Icon : string.Empty);

            if (shopData != null)
            {
                mBindingRepository.MultiBind(shopData.RequirementsFullfilled, mIsOwned, mIsUnlocked.SetValue(), (achieved, owned) => achieved || owned);
            }
            // Called after all bindings are registered so the repository can activate them
            // together.
            mBindingRepository.Initialize();
        }

        private readonly IObservableValue<bool> mTutorialFinished;
        private readonly ICoreData mShipData;
        private readonly ILoadoutViewModel mLoadout;
        private readonly IInventoryViewModel mInventoryViewModel;
        private readonly IBuyFlowController mBuyFlowController;
        private readonly bool mIsTrialInternal;
        private readonly IEnumerable<ISkinContentViewModel> mSkinContentViewModels;
        private readonly ILoadoutManagmentService mShipLoadoutManagmentService;
        private readonly IInventoryController mInventoryController;
        private readonly IObservableVariable<bool> mIsUnlocked;
        private readonly BindingRepository mBindingRepository;

        public IObservableValue<bool> IsTrial
        {
            get
            {
                return mIsTrial;
            }
        }

        [UsedImplicitly]
        public bool IsAvailableInTutorial { get; private set; }

        /// <summary>
        /// Returns the same observable as AllInLoadout.
        /// </summary>
        public IObservableValue<bool> UsedInLoadout
        {
            get
            {
                return mAllInLoadout;
            }
        }
      
        public IObservableValue<string> LockText { get; private set; }
        public IObservableValue<string> LockIcon { get; private set;}

        public IObservableVariable<bool> HasBeenSeen
        {
            get;
            private set;
        }

        public IObservableValue<bool> AllInLoadout
        {
            get
            {
                return mAllInLoadout;
            }
        }

        /// <summary>
        /// Clears HasBeenSeen when this ship's id enters the unseen set; other ids leave the value
        /// as it is.
        /// </summary>
        private void HandleUnseenChangeAdded(ulong id)
        {
            HasBeenSeen.Value &= id != GameLogicId;
        }

        /// <summary>
        /// Sets HasBeenSeen back to true when this ship's id leaves the unseen set.
        /// </summary>
        private void HandleUnseenChangeRemoved(ulong id)
        {
            HasBeenSeen.Value |= id == GameLogicId;
        }

        public string CardFrameTexture
        {
            get
            {
                return mShipData.CardFrameTexture;
            }
        }

        /// <summary>
        /// Removing the id raises ItemRemoved on the unseen set, which HandleUnseenChangeRemoved
        /// turns into HasBeenSeen true.
        /// </summary>
        public void MarkAsSeen()
        {
            mInventoryViewModel.UnseenChanges.Remove(GameLogicId);
        }

        /// <summary>
        /// Passes both this view model and the raw ship data to the buy flow, which owns the
        /// purchase and invokes the callback.
        /// </summary>
        public void BuyWithSoftCurrency(Action onFinishedCallback)
        {
            mBuyFlowController.BuyWithSoftCurrency(this, mShipData, onFinishedCallback);
        }

        public void BuyWithHardCurrency(Action onFinishedCallback)
        {
            mBuyFlowController.BuyWithHardCurrency(this, mShipData, onFinishedCallback);
        }

        public void BuyWithHardCurrencyDismissalDiscount(Action onFinishedCallback)
        {
            throw new NotImplementedException("Currently only implemented for Characters");
        }

        public string BackgroundTexture
        {
            get
            {
                return mShipData.BackgroundTexture;
            }
        }

        /// <summary>
        /// Compares skin data by reference: a selected skin other than the default is what gets
        /// purchased; with no skin or the default skin, the ship itself is purchased.
        /// </summary>
        public IContentViewModel DefaultPurchaseableContent
        {
            get
            {
                if(CurrentSkin.Value != null && !ReferenceEquals(CurrentSkin.Value.SkinPresentationData,DefaultSkinData))
                    return CurrentSkin.Value;
                return this;
            }
        }

        public IObservableVariable<ISkinContentViewModel> LoadoutSkin
        {
            get { return mLoadoutSkin; }
        }

        public IObservableValue<bool> IsOwned
        {
            get
            {
                return mIsOwned;
            }
        }

        public IObservableValue<bool> IsOwnedLateUpdate
        {
            get
            {
                return mIsOwnedLateUpdate;
            }
        }

        public IObservableValue<bool> IsAvailableForLoadout
        {
            get
            {
                return mIsAvailableForLoadout;
            }
        }

        /// <summary>
        /// Reacts to a new loadout ship, including null when the slot is empty.
        /// </summary>
        private void ItemsInLoadoutChanged([CanBeNull] IObservableLoadoutAgent ship)
        {
            UpdateAllInLoadout(ship);
            UpdateAvailabilityForLoadoutAndTrialStatus();
        }

        private void UpdateAllInLoadout([CanBeNull] IObservableLoadoutAgent ship)
        {
            // True only when the slot holds a ship whose template is this ship.
            mAllInLoadout.Value = ship != null && ship.TemplateId == mShipData.Id;
        }

        /// <summary>
        /// Shared by inventory add and remove events and ignores other ids; ownership is recomputed
        /// from the full item list, so a removal gives false unless another copy remains.
        /// </summary>
        private void OnOwnedItemsChanged(ulong shipId)
        {
            if (shipId != GameLogicId) return;
            mIsOwnedLateUpdate.Value = mIsOwned.Value = mInventoryViewModel.Items.Any(i => i == mShipData.Id);
            UpdateAvailabilityForLoadoutAndTrialStatus();
        }

        /// <summary>
        /// Only ownership and loadout changes trigger this recomputation in this class; a change to
        /// the tutorial flag alone is picked up on the next call. Example: not owned, trial flag
        /// set, tutorial finished gives IsTrial and available; not owned, tutorial running,
        /// available in tutorial gives the same; owned gives IsTrial false but available; trial
        /// flag set during the tutorial without tutorial availability gives neither.
        /// </summary>
        private void UpdateAvailabilityForLoadoutAndTrialStatus()
        {
            var isFullTimeTrial = mIsTrialInternal && mTutorialFinished.Value;
            var isTutorialTrial = IsAvailableInTutorial && !mTutorialFinished.Value;

            mIsTrial.Value = !mIsOwned.Value && (isFullTimeTrial || isTutorialTrial);

            var isTrialInsteadOfOwned = mIsTrial.Value && mTutorialFinished.Value;
            mIsAvailableForLoadout.Value = mIsOwned.Value || isTrialInsteadOfOwned || isTutorialTrial;
        }

        /// <summary>
        /// The preview skin always changes, but the loadout skin and the stored loadout change only
        /// when this ship is in the loadout and the chosen skin is owned.
        /// </summary>
        public void SetCurrentSkin(ISkinContentViewModel skinContentViewModel)
        {
            Logger.Info("Set Skin to: {0}", skinContentViewModel.GameLogicId.FindStringNameForGameLogicId());
            mCurrentSkin.Value = skinContentViewModel;
            if (mLoadout.Ship.Value != null && mLoadout.Ship.Value.TemplateId == mShipData.Id && skinContentViewModel.IsOwned.Value)
            {
                mLoadoutSkin.Value = skinContentViewModel;
                if (mLoadout.Ship.Value != null)
                    mShipLoadoutManagmentService.SetSkinForItem(GameLogicId, skinContentViewModel.GameLogicId);
            }
            UpdateAllInLoadout(mLoadout.Ship.Value);
        }

        public IEnumerable<StatusValue> StatusValues
        {
            get
            {
                // Yields a single health entry; the colour channels 65, 130 and 105 are divided by
                // 255 to fit the 0 to 1 range, and hitpoints use invariant formatting.
                yield return new StatusValue()
                {
                    Color = new Color(65 / 255f, 130 / 255f, 105 / 255f),
                    Name = LocalizationManager.Instance.TranslateText("InfoStatPanel_HealthStatTitle"),
                    Strength = mShipData.HealthStrength,
                    Value = mShipData.Hitpoints.ToString(CultureInfo.InvariantCulture),
                    IconName = "icon_health_colored"
                };
            }
        }

        /// <summary>
        /// Removes exactly the handlers added in the constructor, then disposes the shop data and
        /// the bindings this instance holds.
        /// </summary>
        public void Dispose()
        {
            mInventoryViewModel.UnseenChanges.ItemAdded -= HandleUnseenChangeAdded;
            mInventoryViewModel.UnseenChanges.ItemRemoved -= HandleUnseenChangeRemoved;
            mInventoryViewModel.Items.ItemAdded -= OnOwnedItemsChanged;
            mInventoryViewModel.Items.ItemRemoved -= OnOwnedItemsChanged;
            mLoadout.Ship.ValueChanged -= ItemsInLoadoutChanged;
            if (ShopData != null)
                ShopData.Dispose();
            mBindingRepository.Dispose();
        }

        public ThankYouPresentationData ThankYouData { get { return mShipData.ThankYouData; } }

        public IShopItemViewModel ShopData { get; private set; }

        public AchievementPresentationData AchievementData { get; set; }

        /// <summary>
        /// Builds a new faction view model on each read.
        /// </summary>
        public IFactionContentViewModel Faction { get { return new FactionContentViewModel(mShipData.Faction); } }

        public string Icon { get { return mShipData.Icon; } }

        public string Name { get { return mShipData.DisplayName; } }
        public string RoleDescription { get { return mShipData.Role; } }

        public ulong GameLogicId { get { return mShipData.Id; } }

        public IObservableValue<bool> IsUnlocked
        {
            get
            {
                return mIsUnlocked;
            }
        }

        public int Hitpoints { get { return mShipData.Hitpoints; } }
        public string LongDescription { get { return mShipData.LongDescription; } }
        public string Statement { get { return mShipData.Statement; } }
        public string Role { get { return mShipData.Role; } }

        public ISkinData DefaultSkinData { get { return mShipData.DefaultSkin; } }
        public IEnumerable<ISkinContentViewModel> Skins { get { return mSkinContentViewModels; } }

        public IObservableValue<ISkinContentViewModel> CurrentSkin
        {
            get
            {
                return mCurrentSkin;
            }
        }

        /// <summary>
        /// Passes the ship's display name through translation and wraps it as the single format
        /// argument of the thank-you text.
        /// </summary>
        public object[] ThankYouDataParameter
        {
            get { return new object[] {LocalizationManager.Instance.TranslateText(Name)}; }
        }
    }
}
