/*
 * Presents one shell skill as meta UI content for the shop and inventory screens. It wraps an
 * ISkillData record and exposes observable flags for ownership, unseen state, lock state and
 * loadout use. The constructor subscribes to inventory and loadout collection events and computes
 * the initial flags. It then binds OwnedPermanently so that its value is copied into IsOwned and
 * IsOwnedLateUpdate. Purchases are passed to the buy flow controller together with the skill data.
 * Dispose detaches the same handlers and disposes the binding repository.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.LocalizationManagment;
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
    public class ShellContentViewModel : IShellContentViewModel
    {
        /// <summary>
        /// Static, so one instance is shared by every shell view model, and nothing in this class
        /// writes to it.
        /// </summary>
        private static readonly IObservableVariable<bool> sIsTrialNotOwned = new ObservableBool();
        private readonly IObservableVariable<bool> mIsOwned = new ObservableBool();
        private readonly IObservableVariable<bool> mIsOwnedLateUpdate = new ObservableBool(false);

        private readonly IObservableVariable<bool> mOwnedPermanently = new ObservableBool(false);
        
        private readonly IObservableVariable<bool> mUsedInLoadout = new ObservableBool(false);


        public IObservableValue<bool> IsOwnedLateUpdate                                   { get { return mIsOwnedLateUpdate; } }
        /// <summary>
        /// Loadout availability returns the permanent ownership observable itself, so the two never
        /// differ.
        /// </summary>
        public IObservableValue<bool> IsAvailableForLoadout { get { return this.OwnedPermanently; } }
        /// <summary>
        /// A new array is built on each read, holding the translated skill name as its only
        /// element.
        /// </summary>
        public object[] ThankYouDataParameter { get { return new object[] { LocalizationManager.Instance.TranslateText(Name) }; } }
        public AchievementPresentationData AchievementData { get; private set; }
        public IObservableValue<bool> IsTrial { get { return sIsTrialNotOwned; } }
        public bool IsAvailableInTutorial { get; private set; }
        public IShellCategoryContentViewModel Category { get; private set; }
        public IObservableValue<string> LockText { get; private set; }
        public IObservableValue<string> LockIcon { get; private set; }
        public IObservableVariable<bool> HasBeenSeen { get; private set; }
        /// <summary>
        /// AllInLoadout and UsedInLoadout return the same observable, so they always report the
        /// same value.
        /// </summary>
        public IObservableValue<bool> AllInLoadout { get { return mUsedInLoadout; } }
        public IObservableValue<bool> UsedInLoadout { get { return mUsedInLoadout; } }
        public IObservableValue<bool> IsOwned { get { return this.mIsOwned; } }

        public void BuyWithSoftCurrency(Action onFinishedCallback)
        {
            // The buy flow gets this view model and the raw skill data, and the callback is passed
            // through as given.
            mBuyFlowController.BuyWithSoftCurrency(this, mSkillData, onFinishedCallback);
        }
        public void BuyWithHardCurrency(Action onFinishedCallback)
        {
            mBuyFlowController.BuyWithHardCurrency(this, mSkillData, onFinishedCallback);
        }

        public void BuyWithHardCurrencyDismissalDiscount(Action onFinishedCallback)
        {
            throw new NotImplementedException("Currently only implemented for Characters");
        }

        /// <summary>
        /// The background name from the skill data is turned into a path by IconPathes.Pose before
        /// it is returned.
        /// </summary>
        public string BackgroundTexture { get { return IconPathes.Pose(mSkillData.BackgroundTexture); } }

        public IContentViewModel DefaultPurchaseableContent { get { return this; } }

        public string CardFrameTexture { get { return mSkillData.CardFrameTexture; } }

        public ShellContentViewModel(IInventoryViewModel inventory, ILoadoutViewModel loadout, ISkillData skillData, IShopItemViewModel shopData,
            IBuyFlowController buyFlowController, ThankYouPresentationData thankYouData, AchievementPresentationData achievementData)
        {
            mLoadout = loadout;
            // Starts as seen and only becomes false when an unseen change for this skill's id
            // reaches the handler.
            HasBeenSeen = new ObservableBool(true);

            mInventory = inventory;
            mSkillData = skillData;
            mBuyFlowController = buyFlowController;
            ShopData = shopData;
            Category = new ShellCategoryContentViewModel(this.mSkillData.Category);
            ThankYouData = thankYouData;
            AchievementData = achievementData;

            if (mInventory != null)
            {
                mInventory.UnseenChanges.ItemAdded += HandleUnseenChangeAdded;
                mInventory.UnseenChanges.ItemRemoved += HandleUnseenChangeRemoved;

                // The add handler is passed to Apply as well as subscribed, so ids already in
                // UnseenChanges count alongside those added later.
                mInventory.UnseenChanges.Apply(HandleUnseenChangeAdded);

                mInventory.Items.ItemAdded += OnOwnedItemsChanged;
                mInventory.Items.ItemAdded += OnOwnedItemsChanged;
                // Passing this skill's own id lets the id filter in the handler pass, which
                // computes the starting ownership and loadout state.
                this.OnOwnedItemsChanged(this.GameLogicId);
            }

            mBindingRepository = new BindingRepository();

            // With no shop data the item counts as unlocked, and otherwise the flag follows the
            // shop requirements observable directly.
            mIsUnlocked = ShopData != null ? ShopData.RequirementsFullfilled : new ObservableBool(true);
            // The lock text and icon are fixed at construction and are empty strings when there is
            // no achievement data.
            LockText = new ObservableString(AchievementData != null ? AchievementData.Title : string.Empty);
            LockIcon = new ObservableString(AchievementData != null ? AchievementData.Icon : string.Empty);
            
            if (mLoadout != null)
            {
                this.mLoadout.Shells.ItemAdded += this.OnShellAdded;
                this.mLoadout.Shells.ItemRemoved += this.OnShellRemoved;
            }

            // This must run after mInventory and mBindingRepository are assigned, because
            // SetupBindings uses both.
            SetupBindings();
        }

        private void OnShellRemoved(IObservableInventoryItem shell)
        {
            this.UpdateAllInLoadout();
        }

        private void OnShellAdded(IObservableInventoryItem shell)
        {
            this.UpdateAllInLoadout();
        }

        private void OnOwnedItemsChanged(ulong id)
        {
            // Inventory events arrive for every item, and only events for this skill's id
            // recompute anything.
            if (this.GameLogicId != id)
                return;

            // For example, if id 42 is added and this skill's id is 42, Contains returns true and
            // OwnedPermanently becomes true, which the binding then copies into IsOwned.
            this.mOwnedPermanently.Value = this.mInventory.Items.Contains(this.GameLogicId);
            this.UpdateAllInLoadout();
        }

        private void UpdateAllInLoadout()
        {
            // Shells are matched by comparing their id with the skill id, and the result is always
            // false when there is no loadout.
            var usedInLoadout = this.mLoadout != null && this.mLoadout.Shells.Any(s => s.Id == this.mSkillData.Id);
            this.mUsedInLoadout.Value = usedInLoadout;
        }

        private void HandleUnseenChangeAdded(ulong id)
        {
            // The &= makes false sticky: for id 7 on skill 7 this gives true & false = false,
            // while other ids leave the value unchanged.
            HasBeenSeen.Value &= id != GameLogicId;
            this.UpdateAllInLoadout();
        }

        private void HandleUnseenChangeRemoved(ulong id)
        {
            // The |= restores true only when the removed id is this skill's, and other removals
            // leave the flag as it was.
            HasBeenSeen.Value |= id == GameLogicId;
            this.UpdateAllInLoadout();
        }

        public void MarkAsSeen()
        {
            // Seen state is set indirectly: removing the id raises ItemRemoved, and
            // HandleUnseenChangeRemoved then sets HasBeenSeen. This needs a non-null inventory.
            mInventory.UnseenChanges.Remove(GameLogicId);
        }

        public ISkillContentViewModel Skill
        {
            // A fresh SkillContentViewModel is built on every read, so StatusValues and
            // RoleDescription each work on their own instance.
            get { return new SkillContentViewModel(this.mSkillData); }
        }

        public IEnumerable<StatusValue> StatusValues
        {
            get
            {
                // Yields a single entry with the aether cost, formatted with the invariant culture
                // so the text does not depend on the player's locale.
                yield return new StatusValue
                    {
                        Color = new Color(0.43137255f, 0.5882353f, 0.627451f),
                        Name = LocalizationManager.Instance.TranslateText("InfoStatPanel_ShellCostStatTitle"),
                        Strength = this.Skill.Strength,
                        Value = this.Skill.AetherCosts.ToString(System.Globalization.CultureInfo.InvariantCulture),
                        IconName = "icon_aether_colored"
                    };
            }
        }

        public ThankYouPresentationData ThankYouData { get; private set; }

        public IShopItemViewModel ShopData { get; private set; }

        public string Icon
        {
            get { return mSkillData.Icon; }
        }

        public string Name
        {
            get { return mSkillData.Name; }
        }

        public string RoleDescription
        {
            get { return this.Skill.Description; }
        }

        public string Description
        {
            get { return mSkillData.Description; }
        }

        public ulong GameLogicId
        {
            // Every id comparison in this class, whether for inventory, unseen changes or seen
            // state, uses this skill data id.
            get { return mSkillData.Id; }
        }

        public IObservableValue<bool> IsUnlocked
        {
            get { return this.mIsUnlocked; }
        }

        public bool HideIfNotOwned
        {
            get { return mSkillData.HideIfNotOwned; }
        }

        public IObservableValue<bool> OwnedPermanently
        {
            get { return this.mOwnedPermanently; }
        }

        /// <summary>
        /// Handlers are detached under the same null checks used when they were attached, and then
        /// the bindings are disposed.
        /// </summary>
        public void Dispose()
        {
            if (this.mInventory != null)
            {
                mInventory.UnseenChanges.ItemAdded -= HandleUnseenChangeAdded;
                mInventory.UnseenChanges.ItemRemoved -= HandleUnseenChangeRemoved;

                mInventory.Items.ItemAdded -= OnOwnedItemsChanged;
                mInventory.Items.ItemAdded -= OnOwnedItemsChanged;
            }
            
            if (this.mLoadout != null)
            {
                this.mLoadout.Shells.ItemAdded -= this.OnShellAdded;
                this.mLoadout.Shells.ItemRemoved -= this.OnShellRemoved;
            }

            mBindingRepository.Dispose();
        }

        private void SetupBindings()
        {
            if (this.mInventory != null)
            {
                // When OwnedPermanently changes, the value goes into mIsOwned and
                // mIsOwnedLateUpdate in one chained assignment. Without an inventory this binding
                // is not set up, and both flags keep their starting value.
                this.mBindingRepository.Bind(this.OwnedPermanently, (owned) => this.mIsOwnedLateUpdate.Value = this.mIsOwned.Value = owned, permanently => permanently);
            }

            // Initialize is called only after every binding has been registered.
            mBindingRepository.Initialize();
        }
        private readonly IInventoryViewModel mInventory;
        private readonly ISkillData mSkillData;
        private readonly IBuyFlowController mBuyFlowController;

        private readonly BindingRepository mBindingRepository;
        private IObservableValue<bool> mIsUnlocked;
        private readonly ILoadoutViewModel mLoadout;
    }
}
