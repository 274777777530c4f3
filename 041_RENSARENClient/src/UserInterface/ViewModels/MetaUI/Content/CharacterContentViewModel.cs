/*
 * A view model for one character: it exposes the character's static data and keeps observable
 * flags for ownership, trial status, loadout use, loadout availability, unseen state, unlock state
 * and the selected skin. The constructor computes the starting values and subscribes to the
 * inventory's unseen-change and item collections and to the loadout's character collection. Each
 * handler ignores ids other than this character's and then recomputes the affected flags.
 * Purchases are forwarded to the buy flow controller. Dispose detaches every subscription and
 * releases the shop data and bindings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Metagameplay.Shop;
using RENSAREN.Client.Interfaces.ViewModels;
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
    /// <summary>
    /// Most properties read through to the character data on each access, while the observable
    /// fields hold state that changes with inventory and loadout events.
    /// </summary>
    public class CharacterContentViewModel : ICharacterContentViewModel
    {
        /// <summary>
        /// Starts false and is set by the OnOwnedItemsChanged call in the constructor, before any
        /// event subscription is made.
        /// </summary>
        private readonly IObservableVariable<bool> mIsOwned = new ObservableBool(false);
        private readonly IObservableVariable<bool> mIsTrial = new ObservableBool();
        /// <summary>
        /// The initial true is replaced during construction, when OnOwnedItemsChanged recomputes
        /// availability.
        /// </summary>
        private readonly IObservableVariable<bool> mIsAvailableForLoadout = new ObservableBool(true);
        /// <summary>
        /// Returned by both UsedInLoadout and AllInLoadout, so the two properties always report the
        /// same value.
        /// </summary>
        private readonly IObservableVariable<bool> mAllInLoadout = new ObservableBool();
        /// <summary>
        /// Gets the same value as mIsOwned in a single chained assignment, written right after
        /// mIsOwned.
        /// </summary>
        private readonly IObservableVariable<bool> mIsOwnedLateUpdate = new ObservableBool();
        private readonly IObservableValue<bool> mTutorialFinished;
        /// <summary>
        /// The skin being shown, which can be a skin the player does not own; see SetCurrentSkin.
        /// </summary>
        private readonly IObservableVariable<ISkinContentViewModel> mCurrentSkin = new ObservableSkinContentViewModel();
        /// <summary>
        /// Unlike mCurrentSkin, this changes after construction only when an owned skin is
        /// selected.
        /// </summary>
        private readonly IObservableVariable<ISkinContentViewModel> mLoadoutSkin = new ObservableSkinContentViewModel();
        private readonly IEnumerable<ISkinContentViewModel> mSkinContentViewModels;
        private readonly ILoadoutManagmentService mCharacterLoadoutManagmentService;
        private readonly ICharacterData mCharacterData;
        private readonly ILoadoutViewModel mLoadout;
        private readonly IInventoryViewModel mInventoryViewModel;
        private readonly IInventoryController mInventoryController;
        private readonly IBuyFlowController mBuyFlowController;
        /// <summary>
        /// Marks the character as a trial only once the tutorial has finished; see
        /// UpdateAvailabilityForLoadoutAndTrialStatus.
        /// </summary>
        private readonly bool mIsTrialInternal;
        /// <summary>
        /// Holds the unlock binding made in the constructor; it is initialized there and disposed
        /// in Dispose.
        /// </summary>
        private readonly BindingRepository mBindingRepository = new BindingRepository();

        public IObservableValue<bool> IsTrial
        {
            get { return mIsTrial; }
        }

        /// <summary>
        /// Stays true when there is no shop data; otherwise it is driven by the binding made in the
        /// constructor.
        /// </summary>
        private readonly IObservableVariable<bool> mIsUnlocked;
        public bool IsAvailableInTutorial { get; private set; }
        public IObservableValue<bool> UsedInLoadout
        {
            get { return mAllInLoadout; }
        }

        public IObservableValue<string> LockText { get; private set; }
        public IObservableValue<string> LockIcon { get; private set; }
        /// <summary>
        /// Starts true and becomes false while this character's id is in the inventory's unseen
        /// changes.
        /// </summary>
        public IObservableVariable<bool> HasBeenSeen { get; private set; }

        public IObservableValue<bool> AllInLoadout
        {
            get { return mAllInLoadout; }
        }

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

        /// <summary>
        /// A one-element array holding the translated display name.
        /// </summary>
        public object[] ThankYouDataParameter
        {
            get { return new object[] {LocalizationManager.Instance.TranslateText(Name)}; }
        }

        public IEnumerable<StatusValue> StatusValues
        {
            get { return StatusValuesUtilities.StatusValues(mCharacterData); }
        }

        public ThankYouPresentationData ThankYouData
        {
            get { return mCharacterData.ThankYouData; }
        }

        public IShopItemViewModel ShopData { get; private set; }
        public AchievementPresentationData AchievementData { get; private set; }

        /// <summary>
        /// A new view model is built on every read, so two reads do not return the same instance.
        /// </summary>
        public IFactionContentViewModel Faction
        {
            get { return new FactionContentViewModel(mCharacterData.Faction); }
        }

        public string Icon
        {
            get { return mCharacterData.Icon; }
        }

        public string CardFrameTexture
        {
            get { return mCharacterData.CardFrameTexture; }
        }

        public string Name
        {
            get { return mCharacterData.DisplayName; }
        }

        public string RoleDescription
        {
            get { return mCharacterData.Role; }
        }

        public ulong GameLogicId
        {
            get { return mCharacterData.Id; }
        }

        public IObservableValue<bool> IsUnlocked
        {
            get { return mIsUnlocked; }
        }

        public int Hitpoints
        {
            get { return mCharacterData.Hitpoints; }
        }

        public string LongDescription
        {
            get { return mCharacterData.LongDescription; }
        }

        public string Statement
        {
            get { return mCharacterData.Statement; }
        }

        public string Role
        {
            get { return mCharacterData.Role; }
        }

        public ISkinData DefaultSkinData
        {
            get { return mCharacterData.DefaultSkin; }
        }

        public int MovementRange
        {
            get { return mCharacterData.MovementRange; }
        }

        public string BaseSkillDamage
        {
            get { return StatusValuesUtilities.GetBaseSkillDamageString(mCharacterData); }
        }

        /// <summary>
        /// Like SuperSkill and UltimateSkill, this wraps the skill data in a new view model on each
        /// read.
        /// </summary>
        public ISkillContentViewModel BaseSkill
        {
            get { return new SkillContentViewModel(mCharacterData.DefaultSkill); }
        }

        public ISkillContentViewModel SuperSkill
        {
            get { return new SkillContentViewModel(mCharacterData.SuperSkill); }
        }

        public ISkillContentViewModel UltimateSkill
        {
            get { return new SkillContentViewModel(mCharacterData.UltiSkill); }
        }


        public IEnumerable<ISkinContentViewModel> Skins
        {
            get { return mSkinContentViewModels; }
        }

        public IObservableValue<ISkinContentViewModel> CurrentSkin
        {
            get { return mCurrentSkin; }
        }

        public IEnumerable<ISkillContentViewModel> Skills
        {
            // Builds a new list of new view models on every read.
            get { return mCharacterData.Skills.Select(skillData => new SkillContentViewModel(skillData)).Cast<ISkillContentViewModel>().ToList(); }
        }

        public CharacterContentViewModel(ICharacterData characterData, IShopItemViewModel shopData, IMetaGameplayInstance metaGameplayInstance, IBuyFlowController buyFlowController, AchievementPresentationData achievement, bool isTrial, IObservableValue<bool> tutorialFinished, IEnumerable<ISkinContentViewModel> skinContentViewModels)
        {
            HasBeenSeen = new ObservableBool(true);
            mTutorialFinished = tutorialFinished;
            mSkinContentViewModels = skinContentViewModels;
            mCharacterLoadoutManagmentService = metaGameplayInstance.CharacterLoadoutManagmentService;
            ShopData = shopData;
            mCharacterData = characterData;
            mLoadout = metaGameplayInstance.LoadoutViewModel;
            mInventoryViewModel = metaGameplayInstance.InventoryViewModel;
            mInventoryController = metaGameplayInstance.InventoryController;
            mBuyFlowController = buyFlowController;
            mIsTrialInternal = isTrial;
            IsAvailableInTutorial = mCharacterData.IsAvailableInTutorial;
            // Passing the character's own id gets past the id filter, so ownership, trial and
            // availability are set before any handler is attached.
            OnOwnedItemsChanged(mCharacterData.Id);

            // This character's loadout entry, or null when the character is not in the loadout.
            var possibleAgentToSet = mLoadout.Characters.FirstOrDefaultAotCompatible(a => a.TemplateId == characterData.Id);
            AchievementData = achievement;
            mInventoryViewModel.UnseenChanges.ItemAdded += HandleUnseenChangeAdded;
            mInventoryViewModel.UnseenChanges.ItemRemoved += HandleUnseenChangeRemoved;
            // Runs the added-handler over the ids already in the unseen collection, so HasBeenSeen
            // accounts for changes made before this view model existed.
            mInventoryViewModel.UnseenChanges.Apply(HandleUnseenChangeAdded);
            mInventoryViewModel.Items.ItemAdded += OnOwnedItemsChanged;
            mInventoryViewModel.Items.ItemRemoved += OnOwnedItemsChanged;
            mLoadout.Characters.ItemAdded += ItemsInLoadoutChanged;
            mLoadout.Characters.ItemRemoved += ItemsInLoadoutChanged;

            var skinId = mCharacterData.DefaultSkin.Id;

            // A SkinId of 0 means no skin is chosen, so the default skin id is kept. For example,
            // an entry with SkinId 0 starts on the default skin, while one with SkinId 7 looks up
            // the skin with id 7.
            if (possibleAgentToSet != null && possibleAgentToSet.SkinId.Value != 0)
            {
                skinId = (ulong) possibleAgentToSet.SkinId.Value;
            }
            // Null when no skin view model has that id.
            var skinViewModel = mSkinContentViewModels.FirstOrDefaultAotCompatible(s=>s.GameLogicId == skinId);

            mCurrentSkin.Value = skinViewModel;
            mLoadoutSkin.Value = skinViewModel;
            // With a null entry the handler returns at once, so mAllInLoadout keeps its false
            // default.
            ItemsInLoadoutChanged(possibleAgentToSet);

            mIsUnlocked = new ObservableBool(true);

            // Both texts fall back to empty strings when no achievement is given.
            LockText = new ObservableString(AchievementData != null ? AchievementData.Title : string.Empty);
            LockIcon = new ObservableString(AchievementData != null ? AchievementData.Icon : string.Empty);

            if (shopData != null)
                mBindingRepository.MultiBind(shopData.RequirementsFullfilled, mIsOwned, mIsUnlocked.SetValue(), (achieved, owned) => achieved || owned);
            mBindingRepository.Initialize();
        }

        private void HandleUnseenChangeAdded(ulong id)
        {
            // Only this character's id can clear the flag. Other ids AND in true and leave it as
            // it is.
            HasBeenSeen.Value &= id != GameLogicId;
        }

        private void HandleUnseenChangeRemoved(ulong id)
        {
            // Only the removal of this character's id sets the flag back to true.
            HasBeenSeen.Value |= id == GameLogicId;
        }

        public void MarkAsSeen()
        {
            // HasBeenSeen is not changed here. It follows from the removal handler subscribed in
            // the constructor.
            mInventoryViewModel.UnseenChanges.Remove(GameLogicId);
        }

        public void BuyWithSoftCurrency(Action onFinishedCallback)
        {
            // Passes this view model together with the character data, and likewise for the two
            // hard-currency variants below.
            mBuyFlowController.BuyWithSoftCurrency(this, mCharacterData, onFinishedCallback);
        }

        public void BuyWithHardCurrency(Action onFinishedCallback)
        {
            mBuyFlowController.BuyWithHardCurrency(this, mCharacterData, onFinishedCallback);
        }

        public void BuyWithHardCurrencyDismissalDiscount(Action onFinishedCallback)
        {
            mBuyFlowController.BuyWithHardCurrencyDismissalDiscount(this, mCharacterData, onFinishedCallback);
        }

        public string BackgroundTexture
        {
            get { return mCharacterData.BackgroundTexture; }
        }

        public IContentViewModel DefaultPurchaseableContent
        {
            // Offers the character itself while its default skin is selected, and otherwise the
            // selected skin.
            get { return CurrentSkin.Value.SkinPresentationData == DefaultSkinData ? this : CurrentSkin.Value; }
        }

        public IObservableVariable<ISkinContentViewModel> LoadoutSkin
        {
            get { return mLoadoutSkin; }
        }

        private void ItemsInLoadoutChanged(IObservableLoadoutAgent character)
        {
            // Loadout events for other characters, and null entries, are ignored.
            if (character == null || character.TemplateId != GameLogicId)
                return;
            UpdateAllInLoadout();
            UpdateAvailabilityForLoadoutAndTrialStatus();
        }

        private void UpdateAllInLoadout()
        {
            // True if any loadout entry uses this character as its template.
            mAllInLoadout.Value = mLoadout.Characters.Any(i => i.TemplateId == mCharacterData.Id);
        }

        private void OnOwnedItemsChanged(ulong characterId)
        {
            if (characterId != GameLogicId)
                return;
            // Ownership is read again from the full item list, not from the event's id, so both
            // additions and removals give the right result.
            mIsOwnedLateUpdate.Value = mIsOwned.Value = mInventoryViewModel.Items.Any(i => i == mCharacterData.Id);
            if (mIsOwned.Value)
            {
                // Once owned, the shown skin goes back to the default skin.
                mCurrentSkin.Value = mSkinContentViewModels.FirstOrDefaultAotCompatible(s => s.GameLogicId == mCharacterData.DefaultSkin.Id);
            }
            UpdateAvailabilityForLoadoutAndTrialStatus();
        }

        private void UpdateAvailabilityForLoadoutAndTrialStatus()
        {
            // Trial from the constructor flag applies only after the tutorial. Tutorial trial
            // applies only before it ends, and only for characters marked as available in the
            // tutorial.
            var isTrialBySkin = mIsTrialInternal && mTutorialFinished.Value;
            var isTrialByTutorial = IsAvailableInTutorial && !mTutorialFinished.Value;

            // Owned characters are never trials. For example, an unowned tutorial character with
            // the tutorial unfinished gives isTrialByTutorial true, so IsTrial is true.
            mIsTrial.Value = !mIsOwned.Value && ( isTrialBySkin || isTrialByTutorial);

            var isAvailableForLoadout = mIsTrial.Value && mTutorialFinished.Value;
            // Available when owned, when a trial with the tutorial finished, or when it is a
            // tutorial trial. An unowned character with the trial flag set and the tutorial
            // finished is a trial, so it is available. An unowned non-trial character is not.
            mIsAvailableForLoadout.Value = mIsOwned.Value || isAvailableForLoadout || isTrialByTutorial;
        }

        /// <summary>
        /// Must be called to detach the handlers added in the constructor. Otherwise the inventory
        /// and loadout collections keep calling into this object.
        /// </summary>
        public void Dispose()
        {
            mInventoryViewModel.UnseenChanges.ItemAdded -= HandleUnseenChangeAdded;
            mInventoryViewModel.UnseenChanges.ItemRemoved -= HandleUnseenChangeRemoved;
            mInventoryViewModel.Items.ItemAdded -= OnOwnedItemsChanged;
            mInventoryViewModel.Items.ItemRemoved -= OnOwnedItemsChanged;
            mLoadout.Characters.ItemAdded -= ItemsInLoadoutChanged;
            mLoadout.Characters.ItemRemoved -= ItemsInLoadoutChanged;
            if (ShopData != null)
                ShopData.Dispose();
            mBindingRepository.Dispose();
        }

        public void SetCurrentSkin(ISkinContentViewModel skinContentViewModel)
        {
            Logger.Info("Set Skin to: {0}", skinContentViewModel.GameLogicId.FindStringNameForGameLogicId());
            // The shown skin changes even if the skin is not owned, so locked skins can be
            // previewed.
            mCurrentSkin.Value = skinContentViewModel;
            var possibleAgentToSet = mLoadout.Characters.FirstOrDefaultAotCompatible(c => c.TemplateId == GameLogicId);
            // Only owned skins become the loadout skin. The loadout service is told only when the
            // character is already in the loadout.
            if (skinContentViewModel.IsOwned.Value)
            {
                mLoadoutSkin.Value = skinContentViewModel;
                if (possibleAgentToSet != null)
                    mCharacterLoadoutManagmentService.SetSkinForItem(GameLogicId, skinContentViewModel.GameLogicId);
            }
            // Recomputes AllInLoadout from the current loadout after the skin change.
            UpdateAllInLoadout();
        }
    }
}
