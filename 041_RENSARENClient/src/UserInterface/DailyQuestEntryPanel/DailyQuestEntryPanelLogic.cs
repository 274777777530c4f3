/*
 * Drives one daily-quest entry of the meta UI. The constructor resolves the panel's named elements
 * from a prefab in an asset bundle. SetData then wires a daily-quest slot view model to those
 * elements through a BindingRepository and an AnimationRepository. The shown achievement is a
 * local observable copy that changes only between an outro and an intro tween, so the content
 * swaps while the entry is hidden. BindData and OnIsSlotUnlockedChanged rebuild their bindings
 * from that copy and from the slot's unlock state. SetData must run once after construction and
 * before the entry is used, and Dispose releases both repositories.
 */
namespace RENSAREN.Client.UserInterface.DailyQuestEntryPanel
{
    using System;

    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI.DataBinding;
    using Dalvevio.Unity.LocalizationManagment;

    using UnityEngine;

    using RENSAREN.Client.Interfaces.UserInterface;
    using RENSAREN.Client.Interfaces.UserInterface.DailyQuestEntryPanel;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.DailyQuests;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
    using RENSAREN.Client.UserInterface.Animations;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
    using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Client.UserInterface.Observables;

    public class DailyQuestEntryPanelLogic : AParsedUserInterfaceBase, IDailyQuestEntryPanel
    {
        /// <summary>
        /// Holds every binding made in SetData, including those added by the callbacks of
        /// BindHierarchical, and is disposed with the panel.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        #region Animation

        /// <summary>
        /// Created in SetData, so it stays null until then, which is why Dispose checks it.
        /// </summary>
        private AnimationRepository mAnimations;

        #endregion

        #region ViewModels

        private IDailyQuestSlotViewModel mSlot;

        /// <summary>
        /// Written only by the IsCompleted combination in BindData; it drives the claim button's
        /// visibility, the text color and the finished icon.
        /// </summary>
        private readonly IObservableVariable<bool> mIsCompleted = new ObservableBool();

        /// <summary>
        /// Set to true by a Button click to start the claim animation sequence, which resets it to
        /// false at once so a later click can trigger it again.
        /// </summary>
        private readonly IObservableVariable<bool> mIsClaiming = new ObservableBool();

        /// <summary>
        /// Local copy of the slot's current achievement. The animation sequences update it at the
        /// midpoint of the swap, so BindData only rebinds while the entry is hidden by the outro
        /// tween.
        /// </summary>
        private IObservableVariable<IAchievementViewModel> mCurrentAchievement;

        #endregion

        #region UIPanel

        public ILogicPanel DailyQuestEntryPanel { get; private set; }

        public ILogicTweener IntroTween { get; private set; }

        public ILogicTweener OutroTween { get; private set; }

        public ILogicGameObject NextQuestGroup { get; private set; }

        public ILogicGameObject HCGroup { get; private set; }

        public ILogicButton HCButton { get; private set; }

        public ILogicLabel HCPrice { get; private set; }

        public ILogicGameObject QuestGroup { get; private set; }

        public ILogicGameObject ButtonGroup { get; private set; }

        public ILogicButton Button { get; private set; }

        public ILogicGameObject BackgroundGroup { get; private set; }

        public ILogicLabel DailyQuestTitle { get; private set; }

        public ILogicLabel Text { get; private set; }

        public ILogicSprite IconFinished { get; private set; }

        public ILogicGameObject ProgressGroup { get; private set; }

        public ILogicLabel Progress { get; private set; }

        public ILogicGameObject AchievementLockGroup { get; private set; }

        public ILogicLabel LockLabel { get; private set; }

        public ILogicGameObject RewardGroup { get; private set; }

        public ILogicSimpleTexture RewardTexture { get; private set; }

        public ILogicLabel Reward { get; private set; }

        public ILogicSprite Glow { get; private set; }

        /// <summary>
        /// The string is the prefab path inside the asset bundle, and the logic elements are
        /// created right away so the properties are set before SetData.
        /// </summary>
        public DailyQuestEntryPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/DailyQuestEntryPanel", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Each element is added to LogicElementList and directly to the root panel's Children,
        /// even when its path is nested, so the hierarchy stays flat. Each path must match the
        /// prefab's object hierarchy.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            DailyQuestEntryPanel = new LogicPanel(null, "/DailyQuestEntryPanel/DailyQuestEntryPanel");
            // The base class works through Panel, so the root panel is assigned to it as well as
            // to the typed property.
            Panel = DailyQuestEntryPanel;

            IntroTween = new LogicTweener(DailyQuestEntryPanel, "/DailyQuestEntryPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            DailyQuestEntryPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(DailyQuestEntryPanel, "/DailyQuestEntryPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            DailyQuestEntryPanel.Children.Add(OutroTween);

            NextQuestGroup = new LogicGameObject(DailyQuestEntryPanel, "/DailyQuestEntryPanel/NextQuestGroup");
            LogicElementList.Add(NextQuestGroup);
            DailyQuestEntryPanel.Children.Add(NextQuestGroup);

            HCGroup = new LogicGameObject(DailyQuestEntryPanel, "/DailyQuestEntryPanel/NextQuestGroup/HCGroup");
            LogicElementList.Add(HCGroup);
            DailyQuestEntryPanel.Children.Add(HCGroup);
            HCButton = new LogicButton(DailyQuestEntryPanel, "/DailyQuestEntryPanel/NextQuestGroup/HCGroup/HCButton");
            LogicElementList.Add(HCButton);
            DailyQuestEntryPanel.Children.Add(HCButton);
            HCPrice = new LogicLabel(DailyQuestEntryPanel, "/DailyQuestEntryPanel/NextQuestGroup/HCGroup/HCButton/HCPrice");
            LogicElementList.Add(HCPrice);
            DailyQuestEntryPanel.Children.Add(HCPrice);

            QuestGroup = new LogicGameObject(DailyQuestEntryPanel, "/DailyQuestEntryPanel/QuestGroup");
            LogicElementList.Add(QuestGroup);
            DailyQuestEntryPanel.Children.Add(QuestGroup);

            ButtonGroup = new LogicGameObject(DailyQuestEntryPanel, "/DailyQuestEntryPanel/QuestGroup/ButtonGroup");
            LogicElementList.Add(ButtonGroup);
            DailyQuestEntryPanel.Children.Add(ButtonGroup);
            Button = new LogicButton(DailyQuestEntryPanel, "/DailyQuestEntryPanel/QuestGroup/ButtonGroup/Button");
            LogicElementList.Add(Button);
            DailyQuestEntryPanel.Children.Add(Button);

            BackgroundGroup = new LogicGameObject(DailyQuestEntryPanel, "/DailyQuestEntryPanel/QuestGroup/BackgroundGroup");
            LogicElementList.Add(BackgroundGroup);
            DailyQuestEntryPanel.Children.Add(BackgroundGroup);


            DailyQuestTitle = new LogicLabel(DailyQuestEntryPanel, "/DailyQuestEntryPanel/QuestGroup/QuestGroup/DailyQuestTitle");
            LogicElementList.Add(DailyQuestTitle);
            DailyQuestEntryPanel.Children.Add(DailyQuestTitle);
            Text = new LogicLabel(DailyQuestEntryPanel, "/DailyQuestEntryPanel/QuestGroup/QuestGroup/Text");
            LogicElementList.Add(Text);
            DailyQuestEntryPanel.Children.Add(Text);

            IconFinished = new LogicSprite(DailyQuestEntryPanel, "/DailyQuestEntryPanel/QuestGroup/QuestGroup/IconFinished");
            LogicElementList.Add(IconFinished);
            DailyQuestEntryPanel.Children.Add(IconFinished);

            ProgressGroup = new LogicGameObject(DailyQuestEntryPanel, "/DailyQuestEntryPanel/QuestGroup/QuestGroup/ProgressGroup");
            LogicElementList.Add(ProgressGroup);
            DailyQuestEntryPanel.Children.Add(ProgressGroup);
            Progress = new LogicLabel(DailyQuestEntryPanel, "/DailyQuestEntryPanel/QuestGroup/QuestGroup/ProgressGroup/Progress");
            LogicElementList.Add(Progress);
            DailyQuestEntryPanel.Children.Add(Progress);

            AchievementLockGroup = new LogicGameObject(DailyQuestEntryPanel, "/DailyQuestEntryPanel/QuestGroup/AchievementLockGroup");
            LogicElementList.Add(AchievementLockGroup);
            DailyQuestEntryPanel.Children.Add(AchievementLockGroup);
            LockLabel = new LogicLabel(DailyQuestEntryPanel, "/DailyQuestEntryPanel/QuestGroup/AchievementLockGroup/LockLabel");
            LogicElementList.Add(LockLabel);
            DailyQuestEntryPanel.Children.Add(LockLabel);

            RewardGroup = new LogicGameObject(DailyQuestEntryPanel, "/DailyQuestEntryPanel/QuestGroup/RewardGroup");
            LogicElementList.Add(RewardGroup);
            DailyQuestEntryPanel.Children.Add(RewardGroup);
            RewardTexture = new LogicSimpleTexture(DailyQuestEntryPanel, "/DailyQuestEntryPanel/QuestGroup/RewardGroup/RewardTexture");
            LogicElementList.Add(RewardTexture);
            DailyQuestEntryPanel.Children.Add(RewardTexture);
            Reward = new LogicLabel(DailyQuestEntryPanel, "/DailyQuestEntryPanel/QuestGroup/RewardGroup/Reward");
            LogicElementList.Add(Reward);
            DailyQuestEntryPanel.Children.Add(Reward);

            Glow = new LogicSprite(DailyQuestEntryPanel, "/DailyQuestEntryPanel/Glow");
            LogicElementList.Add(Glow);
            DailyQuestEntryPanel.Children.Add(Glow);

        }

        #endregion

        #region Observables

        /// <summary>
        /// Created in SetData, so IsInProgress returns null before that. It is true from a claim
        /// click until the swap's intro tween ends, and it keeps the claim button disabled
        /// meanwhile.
        /// </summary>
        private IObservableVariable<bool> mIsInProgress;

        public IObservableValue<bool> IsInProgress
        {
            get
            {
                return mIsInProgress;
            }
        }
        #endregion

        private IUIContext mUiContext;

        /// <summary>
        /// The animations are disposed before the bindings and the base, and only if SetData
        /// created them.
        /// </summary>
        public override void Dispose()
        {
            if (mAnimations != null)
                mAnimations.Dispose();

            mBindings.Dispose();

            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        /// <summary>
        /// Registers all bindings and animation triggers, then initializes both repositories. The
        /// offset shifts both show and hide delays, so callers can stagger several entries.
        /// </summary>
        public void SetData(IDailyQuestSlotViewModel slot, float offset, IUIContext uiContext)
        {
            mUiContext = uiContext;
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mIsInProgress = new ObservableBool();

            mSlot = slot;
            // Starts from the slot's current value; later changes reach this copy only through the
            // animation sequences below.
            mCurrentAchievement = new ObservableAchievementViewModel(slot.CurrentAchievement.Value);

            // OnIsSlotUnlockedChanged receives the unlock state together with a repository that it
            // fills with its own bindings.
            mBindings.BindHierarchical(slot.UnlockAchievement.IsComplete, OnIsSlotUnlockedChanged);
            mBindings.Bind(mCurrentAchievement, QuestGroup.Enabled(), Is<IAchievementViewModel>.NotNull);
            // The buy-new-quest group shows only when there is no achievement and quests don't
            // refresh on their own. For example, with no achievement and AutoRefreshDailyQuests
            // true, neither group is enabled.
            mBindings.Bind(mCurrentAchievement, NextQuestGroup.Enabled(), a => Is<IAchievementViewModel>.Null(a) && !uiContext.PaymentModelConfig.AutoRefreshDailyQuests);


            // A single click does three things: it claims the reward, starts the claim animation
            // and marks the entry as in progress.
            mBindings.Click(Button, slot.ClaimReward);
            mBindings.Click(Button, () => mIsClaiming.Value = true);
            mBindings.Click(Button, () => mIsInProgress.Value = true);

            mBindings.BindHierarchical(mCurrentAchievement, BindData);

            mBindings.Click(HCButton, slot.BuyNewDailyQuest);

            // The hard-currency price is written once, formatted as a number, and later price
            // changes are not shown.
            mBindings.BindOnce(slot.BuyNewHardCurrencyPrice, HCPrice.Text(), Number.ToString);

            // The buy button is disabled while the slot reports that it is processing.
            mBindings.Bind(slot.IsProcessing, HCButton.Enabled(), (bool isProcessing) => !isProcessing);

            //Animations
            mAnimations.BindBasicShowHideAnimation("Sound/UI/Show_Dialogue_0001", "Sound/UI/Hide_Dialogue_0000", IntroTween, offset + 0.4f, OutroTween, offset, this);
            // Claim sequence: reset the trigger, wait 0.25 s, play the outro, copy the slot's
            // achievement (which rebuilds BindData), wait 0.65 s, play the intro, then clear the
            // in-progress flag.
            mAnimations.TriggerOn(mIsClaiming, c => c).Do(() => mIsClaiming.Value = false).Wait(0.25f).Tween(OutroTween).Do(() => mCurrentAchievement.Value = slot.CurrentAchievement.Value).Wait(0.65f).Tween(IntroTween).Do(() => mIsInProgress.Value = false);
            // The same swap runs whenever the slot's current achievement becomes non-null, for
            // example after a new quest is bought, and it is logged.
            mAnimations.TriggerOn(slot.CurrentAchievement, Is<IAchievementViewModel>.NotNullPredicate).InfoLog("Triggered currentAchievement not null").Wait(0.25f).Tween(OutroTween).Do(() => mCurrentAchievement.Value = slot.CurrentAchievement.Value).Wait(0.65f).Tween(IntroTween).Do(() => mIsInProgress.Value = false);


            // Initialize is called only after every binding and trigger is registered, so each one
            // starts from the current values.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// Called with the new achievement each time mCurrentAchievement changes. A null
        /// achievement only ties the button to the processing state and hides the glow.
        /// </summary>
        private void BindData(IAchievementViewModel achievement, BindingRepository bindings)
        {
            if (achievement == null)
            {
                bindings.Bind(mSlot.IsProcessing, Button.Enabled());
                bindings.BindOnce(false, Glow.Visible());
            }
            else
            {
                // Combines the achievement's completion, the slot's new flag and its unlock state
                // into mIsCompleted through IsCompleted.
                bindings.MultiBind(achievement.IsComplete, mSlot.IsNew, mSlot.UnlockAchievement.IsComplete, mIsCompleted.SetValue(), IsCompleted);

                bindings.Bind(mIsCompleted, Button.Visible());
                bindings.Bind(mIsCompleted, ButtonGroup.Enabled());

                // The claim button is enabled only when the slot is not processing and no claim
                // animation is running.
                bindings.MultiBind(mSlot.IsProcessing, mIsInProgress, Button.Enabled(), (processing, inProgress) => !processing && !inProgress);

                // The text switches between the sepia and the disabled text color, depending on
                // whether the quest is completed and not processing.
                bindings.MultiBind(mIsCompleted, mSlot.IsProcessing, Helper.Alternate(Text.Color(), mUiContext.Config.SepiaColor, mUiContext.Config.TextDisabledColor), (completed, processing) => completed && !processing);

                bindings.MultiBind(mIsCompleted, mSlot.IsProcessing, IconFinished.Visible(), (completed, processing) => completed && !processing);

                // The glow shows when the slot is unlocked and the achievement is complete or new.
                // For example, complete false, new true and unlocked true gives true, and unlocked
                // false always gives false.
                bindings.MultiBind(achievement.IsComplete, mSlot.IsNew, mSlot.UnlockAchievement.IsComplete, Glow.Visible(), (complete, isNew, unlocked) => !(complete || isNew) ? false : unlocked);

                bindings.BindLocalizedTextOnce(achievement.PresentationData.Description, Text.Text());

                // Progress text is shown only while the quest is not completed and the progress
                // string is non-empty.
                bindings.MultiBind(mIsCompleted, achievement.ProgressString, ProgressGroup.Visible(), (c, s) => !c && !String.IsNullOrEmpty(s));
                bindings.Bind(achievement.ProgressString, Progress.Text());

                ProgressionRewardData reward = achievement.AchievementData.Reward;
                // Falls back to a default soft-currency texture when the reward has no icon.
                string rewardTex = !String.IsNullOrEmpty(reward.RewardIcon) ? reward.RewardIcon : "GUI/Textures/General/reward_soft_currency";
                bool hasRewardString = !String.IsNullOrEmpty(reward.RewardString);
                string rewardString = hasRewardString ? reward.RewardString : string.Empty;
                bool isLocalizedString = reward.LocalizeRewardString;
                // The reward string is translated only when it is present and flagged for
                // localization; otherwise the raw string, or an empty one, is used.
                if (hasRewardString && isLocalizedString)
                    rewardString = LocalizationManager.Instance.TranslateText(reward.RewardString);

                bindings.BindOnce(rewardTex, RewardTexture.Texture());
                bindings.BindOnce(hasRewardString, Reward.Visible());
                bindings.BindOnce(rewardString, Reward.Text());

                // Reward.Text is also written from CashReward, formatted as a number, so whenever
                // that value is pushed it replaces the reward string set above.
                bindings.Bind(achievement.CashReward, Reward.Text(), Number.ToString);

                bindings.BindLocalizedTextOnce(achievement.PresentationData.Title, DailyQuestTitle.Text());
            }
        }

        /// <summary>
        /// A locked slot shows the lock group, hides the button and background groups, desaturates
        /// the reward texture and tints the reward text with the disabled button color. The lock
        /// label shows the title of the achievement that unlocks the slot.
        /// </summary>
        private void OnIsSlotUnlockedChanged(bool isSlotUnlocked, BindingRepository bindings)
        {
            Color color = isSlotUnlocked ? mUiContext.Config.PaperColor.ToUnity() : mUiContext.Config.ButtonDisabledColor.ToUnity();

            bindings.BindOnce(isSlotUnlocked, RewardTexture.SaturationToBool());
            bindings.BindOnce(!isSlotUnlocked, AchievementLockGroup.Enabled());
            bindings.BindOnce(isSlotUnlocked, ButtonGroup.Enabled());
            bindings.BindOnce(isSlotUnlocked, BackgroundGroup.Enabled());
            bindings.BindOnce(color, Reward.Color());
           
            bindings.BindLocalizedTextOnce(mSlot.UnlockAchievement.PresentationData.Title, LockLabel.Text());
        }

        /// <summary>
        /// True only when the slot is unlocked, the achievement is not new and it is completed. For
        /// example, (true, true, true) gives false because the achievement is new.
        /// </summary>
        private bool IsCompleted(bool completed, bool isNew, bool unlocked)
        {
            return !(unlocked && !isNew) ? false : completed;
        }
    }
}
