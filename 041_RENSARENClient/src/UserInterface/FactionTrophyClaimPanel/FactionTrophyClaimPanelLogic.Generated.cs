/*
 * Shows one achievement waiting to be claimed, with its faction background, and lets the player
 * claim it. The constructor wraps each named element of the panel layout, InitializeLogicClass
 * maps faction ids to background groups, and SetData connects the view models to those wrappers.
 * When the queue's next unclaimed achievement changes to a non-null value, the outro tween plays,
 * the shown achievement is swapped, and the intro tween plays after a short wait. Swapping the
 * shown achievement rebinds the title, text, icon, reward, completion state, background and claim
 * button. A click sets a claiming flag that disables the button until the queue is asked for its
 * next entry.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophyClaimPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.UserInterface.Animations;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.Client.UserInterface.Utilities;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.UserInterface.Observables;

namespace RENSAREN.Client.UserInterface.FactionTrophyClaimPanel
{
    public class FactionTrophyClaimPanelLogic : Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI.AParsedUserInterfaceBase, RENSAREN.Client.Interfaces.UserInterface.FactionTrophyClaimPanel.IFactionTrophyClaimPanel
    {
        private RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression.IFactionTrophyOverviewViewModel mFactionTrophyOverviewViewModel;
        private RENSAREN.Client.UserInterface.Animations.AnimationRepository mAnimations;
        /// <summary>
        /// The achievement currently on screen. It is seeded in SetData and later changed only
        /// inside the animation chain, after the outro tween, so it can briefly lag the queue's
        /// NextUnclaimedAchievement.
        /// </summary>
        private Dalvevio.Unity.NGUI.DataBinding.IObservableVariable<RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression.IAchievementViewModel> mCurrentAchievement;
        private RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression.IFactionTrophyClaimQueueViewModel mFactionTrophyClaimQueueViewModel;
        private RENSAREN.Client.Interfaces.UserInterface.IUIContext mUiContext;

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel FactionTrophyClaimPanel { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicTweener IntroTween { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicTweener OutroTween { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicGameObject RewardGroup { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSimpleTexture RewardTexture { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel Reward { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicGameObject ButtonGroup { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicButton Button { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSimpleTexture Icon { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite IconFinished { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel Text { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel Title { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicGameObject BackgroundAEJGroup { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicGameObject BackgroundAPGroup { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicGameObject BackgroundCLAGroup { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicGameObject BackgroundCOGGroup { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicGameObject BackgroundESSGroup { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicGameObject BackgroundINCGroup { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicGameObject BackgroundGENGroup { get; private set; }

        /// <summary>
        /// Holds every binding made in SetData, and is disposed with the panel.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// Keyed by faction id and filled in InitializeLogicClass. Lookups compare each key with
        /// the displayed achievement's faction id.
        /// </summary>
        private readonly IDictionary<ulong, ILogicGameObject> mFactionBackgrounds = new Dictionary<ulong, ILogicGameObject>(new AotCompatibleComparer<ulong>());
        /// <summary>
        /// True from a claim click until UpdateNextUnclaimedAchievement runs. SetData binds it
        /// inversely to the button's enabled state.
        /// </summary>
        private readonly IObservableVariable<bool> mIsClaiming = new ObservableBool();

        
        /// <summary>
        /// Passes the layout path and asset bundle to the base, then builds every element wrapper,
        /// so the element properties are set once construction finishes.
        /// </summary>
        public FactionTrophyClaimPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/FactionTrophyClaimPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Each element is added both to LogicElementList and to the panel's Children, with a
            // path that mirrors the layout hierarchy. A new element needs both adds and a matching
            // path.
            LogicElementList = new List<ILogicElement>();
            

            // The panel is the only element created with a null parent, and it becomes the base
            // Panel. Every other element passes it as parent.
            FactionTrophyClaimPanel = new LogicPanel(null, "/FactionTrophyClaimPanel/FactionTrophyClaimPanel");
            this.Panel = FactionTrophyClaimPanel;
            IntroTween = new LogicTweener(FactionTrophyClaimPanel, "/FactionTrophyClaimPanel/IntroTween");
            
            LogicElementList.Add(IntroTween);
            FactionTrophyClaimPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(FactionTrophyClaimPanel, "/FactionTrophyClaimPanel/OutroTween");
            
            LogicElementList.Add(OutroTween);
            FactionTrophyClaimPanel.Children.Add(OutroTween);
            RewardGroup = new LogicGameObject(FactionTrophyClaimPanel, "/FactionTrophyClaimPanel/QuestGroup/RewardGroup");
            
            LogicElementList.Add(RewardGroup);
            FactionTrophyClaimPanel.Children.Add(RewardGroup);
            RewardTexture = new LogicSimpleTexture(FactionTrophyClaimPanel, "/FactionTrophyClaimPanel/QuestGroup/RewardGroup/RewardTexture");
            
            LogicElementList.Add(RewardTexture);
            FactionTrophyClaimPanel.Children.Add(RewardTexture);
            Reward = new LogicLabel(FactionTrophyClaimPanel, "/FactionTrophyClaimPanel/QuestGroup/RewardGroup/Reward");
            
            LogicElementList.Add(Reward);
            FactionTrophyClaimPanel.Children.Add(Reward);
            ButtonGroup = new LogicGameObject(FactionTrophyClaimPanel, "/FactionTrophyClaimPanel/QuestGroup/ButtonGroup");
            
            LogicElementList.Add(ButtonGroup);
            FactionTrophyClaimPanel.Children.Add(ButtonGroup);
            Button = new LogicButton(FactionTrophyClaimPanel, "/FactionTrophyClaimPanel/QuestGroup/ButtonGroup/Button");
            
            LogicElementList.Add(Button);
            FactionTrophyClaimPanel.Children.Add(Button);
            Icon = new LogicSimpleTexture(FactionTrophyClaimPanel, "/FactionTrophyClaimPanel/QuestGroup/QuestGroup/Icon");
            
            LogicElementList.Add(Icon);
            FactionTrophyClaimPanel.Children.Add(Icon);
            IconFinished = new LogicSprite(FactionTrophyClaimPanel, "/FactionTrophyClaimPanel/QuestGroup/QuestGroup/TextGroup/IconFinished");
            
            LogicElementList.Add(IconFinished);
            FactionTrophyClaimPanel.Children.Add(IconFinished);
            Text = new LogicLabel(FactionTrophyClaimPanel, "/FactionTrophyClaimPanel/QuestGroup/QuestGroup/TextGroup/Text");
            
            LogicElementList.Add(Text);
            FactionTrophyClaimPanel.Children.Add(Text);
            Title = new LogicLabel(FactionTrophyClaimPanel, "/FactionTrophyClaimPanel/QuestGroup/QuestGroup/TextGroup/Title");
            
            LogicElementList.Add(Title);
            FactionTrophyClaimPanel.Children.Add(Title);
            BackgroundAEJGroup = new LogicGameObject(FactionTrophyClaimPanel, "/FactionTrophyClaimPanel/BackgroundGroup/BackgroundAEJGroup");
            
            LogicElementList.Add(BackgroundAEJGroup);
            FactionTrophyClaimPanel.Children.Add(BackgroundAEJGroup);
            BackgroundAPGroup = new LogicGameObject(FactionTrophyClaimPanel, "/FactionTrophyClaimPanel/BackgroundGroup/BackgroundAPGroup");
            
            LogicElementList.Add(BackgroundAPGroup);
            FactionTrophyClaimPanel.Children.Add(BackgroundAPGroup);
            BackgroundCLAGroup = new LogicGameObject(FactionTrophyClaimPanel, "/FactionTrophyClaimPanel/BackgroundGroup/BackgroundCLAGroup");
            
            LogicElementList.Add(BackgroundCLAGroup);
            FactionTrophyClaimPanel.Children.Add(BackgroundCLAGroup);
            BackgroundCOGGroup = new LogicGameObject(FactionTrophyClaimPanel, "/FactionTrophyClaimPanel/BackgroundGroup/BackgroundCOGGroup");
            
            LogicElementList.Add(BackgroundCOGGroup);
            FactionTrophyClaimPanel.Children.Add(BackgroundCOGGroup);
            BackgroundESSGroup = new LogicGameObject(FactionTrophyClaimPanel, "/FactionTrophyClaimPanel/BackgroundGroup/BackgroundESSGroup");
            
            LogicElementList.Add(BackgroundESSGroup);
            FactionTrophyClaimPanel.Children.Add(BackgroundESSGroup);
            BackgroundINCGroup = new LogicGameObject(FactionTrophyClaimPanel, "/FactionTrophyClaimPanel/BackgroundGroup/BackgroundINCGroup");
            
            LogicElementList.Add(BackgroundINCGroup);
            FactionTrophyClaimPanel.Children.Add(BackgroundINCGroup);
            BackgroundGENGroup = new LogicGameObject(FactionTrophyClaimPanel, "/FactionTrophyClaimPanel/BackgroundGroup/BackgroundGENGroup");
            
            LogicElementList.Add(BackgroundGENGroup);
            FactionTrophyClaimPanel.Children.Add(BackgroundGENGroup);
            
        }
        
        /// <summary>
        /// Each faction id gets one background group. Dictionary.Add throws on a duplicate key, so
        /// the ids must stay distinct and this method must run only once per instance.
        /// </summary>
        protected override void InitializeLogicClass()
        {
            mFactionBackgrounds.Add(721904, BackgroundGENGroup);

            mFactionBackgrounds.Add(721899, BackgroundAEJGroup);
            mFactionBackgrounds.Add(721898, BackgroundAPGroup);
            mFactionBackgrounds.Add(721901, BackgroundCLAGroup);
            mFactionBackgrounds.Add(721900, BackgroundCOGGroup);
            mFactionBackgrounds.Add(721902, BackgroundESSGroup);
            mFactionBackgrounds.Add(721897, BackgroundINCGroup);
        }

        /// <summary>
        /// Must be called before the panel is used. The animation repository is created here from
        /// the context's update dispatcher. The first achievement is read straight from the queue,
        /// so it appears without the swap animation.
        /// </summary>
        public void SetData(
            IFactionTrophyOverviewViewModel factionTrophyOverviewViewModel,
            IFactionTrophyClaimQueueViewModel factionTrophyClaimQueueViewModel,
            IUIContext uiContext)
        {
            mUiContext = uiContext;
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            // If the queue has no next achievement yet, this starts as that value, and the
            // not-null hierarchical binding below has nothing to show.
            mCurrentAchievement = new ObservableAchievementViewModel(factionTrophyClaimQueueViewModel.NextUnclaimedAchievement.Value);

            mFactionTrophyOverviewViewModel = factionTrophyOverviewViewModel;
            mFactionTrophyClaimQueueViewModel = factionTrophyClaimQueueViewModel;
            
            // The callback gets the new achievement and a bindings repository, and passes the
            // queue along so the click handler can reach it.
            mBindings.BindHierarchicalNotNull<IAchievementViewModel>(mCurrentAchievement,
                (achievement, bindings) => OnNextUnclaimedAchievementChange(achievement, bindings, factionTrophyClaimQueueViewModel));
            // Enabled is the inverse of claiming: true disables the button, false enables it
            // again.
            mBindings.Bind(mIsClaiming, Button.Enabled(), claiming => !claiming);

            // Plays the given show and hide sounds with the intro and outro tweens for this panel.
            mAnimations.BindBasicShowHideAnimation(
                "Sound/UI/Show_Dialogue_0001",
                "Sound/UI/Hide_Dialogue_0000",
                IntroTween,
                OutroTween,
                this);

            // Trigger out tween and set achievement on new claim
            mAnimations.TriggerOn(factionTrophyClaimQueueViewModel.NextUnclaimedAchievement, Is<IAchievementViewModel>.NotNullPredicate)
                .Tween(OutroTween)
                .Do(() => mCurrentAchievement.Value = factionTrophyClaimQueueViewModel.NextUnclaimedAchievement.Value)
                .Wait(0.65f)
                .Tween(IntroTween);
            
            // Both repositories are initialized only after every binding and trigger above has
            // been registered.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// Exposed as a read-only observable, so callers can watch the claim state without changing
        /// it.
        /// </summary>
        public Dalvevio.Unity.NGUI.DataBinding.IObservableValue<bool> IsClaiming
        {
            get { return mIsClaiming; }
        }

        /// <summary>
        /// Text, icon and reward come from mCurrentAchievement.Value, while the background and
        /// click handler use the achievementViewModel parameter. Static presentation data is bound
        /// once; completion state uses live bindings because it can change.
        /// </summary>
        private void OnNextUnclaimedAchievementChange(
            IAchievementViewModel achievementViewModel,
            BindingRepository bindings,
            IFactionTrophyClaimQueueViewModel factionTrophyClaimQueueViewModel)
        {
            bindings.BindLocalizedTextOnce(
                mCurrentAchievement.Value.PresentationData.Title,
                Title.Text());
            bindings.BindLocalizedTextOnce(
                mCurrentAchievement.Value.PresentationData.Description,
                Text.Text());

            bindings.BindOnce(
                mCurrentAchievement.Value.PresentationData.Icon,
                Icon.Texture());
            
            // With an empty or null reward icon path, a default soft-currency texture is used
            // instead.
            var reward = mCurrentAchievement.Value.AchievementData.Reward;
            var rewardIcon = !string.IsNullOrEmpty(reward.RewardIcon)
                ? reward.RewardIcon
                : "GUI/Textures/General/reward_soft_currency";
            // The reward label is shown only for a non-empty reward string. For example, with
            // RewardString "" the label is hidden and its text is empty. With a non-empty string
            // and LocalizeRewardString true, the label shows the translated text instead of the
            // raw string.
            bool rewardActive = !string.IsNullOrEmpty(reward.RewardString);
            var rewardDescription = rewardActive ? reward.RewardString : string.Empty;
            bool localize = reward.LocalizeRewardString;
            if (rewardActive && localize)
                rewardDescription = LocalizationManager.Instance.TranslateText(reward.RewardString);

            bindings.BindOnce(
                rewardIcon,
                RewardTexture.Texture());

            bindings.BindOnce(
                rewardActive,
                Reward.Visible());
            bindings.BindOnce(
                rewardDescription,
                Reward.Text());

            // IsComplete drives two things: whether the finished icon is visible, and which of the
            // two configured colors the description text uses.
            bindings.Bind(
                mCurrentAchievement.Value.IsComplete,
                IconFinished.Visible());
            bindings.Bind(
                mCurrentAchievement.Value.IsComplete,
                Text.Color().Alternate(mUiContext.Config.SepiaColor, mUiContext.Config.TextDisabledColor));
            
            // Every background is set: at most one key can equal the faction id and be shown. A
            // faction id that matches no key hides all of them.
            foreach (var background in mFactionBackgrounds)
            {
                background.Value.Visible = background.Key == achievementViewModel.AchievementData.Faction.Id;
            }

            // The click handler captures this achievement and the queue, so it always claims the
            // achievement that was bound here.
            bindings.Click(Button, () => OnClaimButtonClicked(achievementViewModel, factionTrophyClaimQueueViewModel));
        }

        /// <summary>
        /// Marks the panel as claiming and asks the overview view model to claim the achievement by
        /// id. ClaimAchievement returns either null or a promise. The panel waits for that promise,
        /// on success or error, only when there is one and the queue reports zero unclaimed
        /// achievements. In every other case it advances at once. For example, a count of 3
        /// advances immediately, while a count of 0 with a promise advances once the promise
        /// settles.
        /// </summary>
        private void OnClaimButtonClicked(
            IAchievementViewModel achievementViewModel,
            IFactionTrophyClaimQueueViewModel factionTrophyClaimQueueViewModel)
        {
            mIsClaiming.Value = true;
            var claimantSubmission = mFactionTrophyOverviewViewModel.ClaimAchievement(achievementViewModel.AchievementData.Id);
            if (claimantSubmission != null && factionTrophyClaimQueueViewModel.UnclaimedAchievementsCount == 0)
                claimantSubmission.Then(p => UpdateNextUnclaimedAchievement()).OnError(p => UpdateNextUnclaimedAchievement());
            else
            {
                UpdateNextUnclaimedAchievement();
            }
        }

        /// <summary>
        /// Asking the queue for its next entry may change NextUnclaimedAchievement. A non-null
        /// value starts the outro, swap and intro chain set up in SetData. The claiming flag is
        /// then cleared, which enables the button again.
        /// </summary>
        private void UpdateNextUnclaimedAchievement()
        {
            mFactionTrophyClaimQueueViewModel.GetNextUnclaimedAchievement();
            mIsClaiming.Value = false;
        }

        /// <summary>
        /// mAnimations stays null when SetData was never called, hence the check; mBindings is
        /// created with the instance. The base is disposed last, after this panel's own bindings
        /// and animations.
        /// </summary>
        public override void Dispose()
        {
            if (mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
