/*
 * Shows a league tier badge (tier icon, a tier number or a rank label, and a row of progress star
 * sub-panels) and animates the move from an old points and tier state to a new one. Three
 * `SetData` overloads feed it: one for the combat reward screen that applies the reward and
 * animates old to new, one for a fixed player snapshot, and one bound to a live player view model
 * that rebuilds on every tier, points or rank change. Each overload runs `CleanupOld`, then
 * `CommonPrepare`, then builds bindings and an animation chain, then `CommonInitialize`. That
 * order lets the animation repository exist before chains are added to it and start only once they
 * are complete. Star panels are created through the host's add callback onto anchors and removed
 * through its remove callback. They share two observables with this class: the active-point count
 * and the visibility of the stars.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Implementations.Adaptions.Wrapper;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LeagueProgressionPanel;
using RENSAREN.Client.Interfaces.UserInterface.ProgressStarPanel;
using RENSAREN.Client.Interfaces.ViewModels.CombatUi;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.ProgressStarPanel;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using Panel = RENSAREN.Client.UserInterface.Utilities.Panel;
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.AudioController;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Account;

namespace RENSAREN.Client.UserInterface.LeagueProgressionPanel
{
    public class LeagueProgressionPanelLogic : AParsedUserInterfaceBase, ILeagueProgressionPanel
    {
        /// <summary>
        /// Tier id compared against `oldTier.Id` and `newTier.Id`; a match replaces the tier number
        /// and stars with the rank label.
        /// </summary>
        private const ulong AetherMasterTierId = 262150ul;

        /// <summary>
        /// Created anew by each `CommonPrepare` on the UI update dispatcher and disposed by
        /// `CleanupOld`; it is null until the first `SetData`.
        /// </summary>
        private AnimationRepository mAnimations;
        private Action<IUserInterfaceBase, IAnchorWrapper> mAddPanel;
        private IPlayerViewModel mPlayerViewModel;
        private Action<IUserInterfaceBase> mRemovePanel;
        /// <summary>
        /// Gathers the `ValueChanged` unsubscriptions that `BindAetherMasterRank` registers;
        /// `Dispose` runs them once and clears the field.
        /// </summary>
        private Action mAdditionalDisposeActions;
        /// <summary>
        /// Set to true only by the reward-screen overload; it gates the crowd cheer sound played
        /// when a rank is shown.
        /// </summary>
        private bool mCheer;
        private IUIContext mUiContext;
        public ILogicPanel LeagueProgressionPanel { get; private set; }
        public ILogicSimpleTexture TierTexture { get; private set; }
        public ILogicSimpleTexture TierTextureNew { get; private set; }
        public ILogicTweener TweenTextureNewIntro { get; private set; }
        public ILogicGameObject TierNumberGroup { get; private set; }
        public ILogicLabel TierNumber { get; private set; }
        public ILogicTweener TweenNumberAlphaOut { get; private set; }
        public ILogicGameObject AetherMasterRankGroup { get; private set; }
        public ILogicLabel AetherMasterRank { get; private set; }
        public ILogicTweener TweenRankAlphaOut { get; private set; }
        public ILogicLabel CalculatingLabel { get; private set; }
        public ILogicGameObject TierProgressionGroup { get; private set; }
        public ILogicGameObject Anchor_01 { get; private set; }
        public ILogicGameObject Anchor_02 { get; private set; }
        public ILogicGameObject Anchor_03 { get; private set; }
        public ILogicGameObject Anchor_04 { get; private set; }
        public ILogicGameObject Anchor_05 { get; private set; }
        public ILogicLabel ProgressLabel { get; private set; }
        public ILogicTweener IntroTween_ProgressLabel { get; private set; }

        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// Passed to every star panel; the tier-change animation sets it to false to hide all stars
        /// and to true to reveal them again.
        /// </summary>
        private readonly IObservableVariable<bool> mStarsVisible = new ObservableBool(true);
        /// <summary>
        /// Holds the tier-local point count and is handed to each star panel along with that
        /// panel's index; setting it inside an animation step changes all stars at once.
        /// </summary>
        private readonly ObservableInt mActiveStars = new ObservableInt();
        /// <summary>
        /// Star panels currently attached through `mAddPanel`; `ClearStars` hands each to
        /// `mRemovePanel` and empties the list.
        /// </summary>
        private readonly List<IProgressStarPanel> mStarPanels = new List<IProgressStarPanel>();
        /// <summary>
        /// True for the reward screen and false for the view-model overload; the player-info
        /// overload leaves it as it was. Only when true is the "points to next tier" label shown.
        /// </summary>
        private bool mIsCombatUI;

        /// <summary>
        /// The logic wrappers are created here, before the base class calls `InitializeLogicClass`,
        /// which reads the anchor connectors.
        /// </summary>
        public LeagueProgressionPanelLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/LeagueProgressionPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Every element is registered both in `LogicElementList` and as a child of the root
            // panel, and each path lies under the panel's root object.
            LogicElementList = new List<ILogicElement>();
            LeagueProgressionPanel = new LogicPanel(null, "/LeagueProgressionPanel/LeagueProgressionPanel");
            Panel = LeagueProgressionPanel;

            TierTexture = new LogicSimpleTexture(LeagueProgressionPanel, "/LeagueProgressionPanel/TierGroup/TierTexture");
            LogicElementList.Add(TierTexture);
            LeagueProgressionPanel.Children.Add(TierTexture);

            TierTextureNew = new LogicSimpleTexture(LeagueProgressionPanel, "/LeagueProgressionPanel/TierGroup/TierTextureNew");
            LogicElementList.Add(TierTextureNew);
            LeagueProgressionPanel.Children.Add(TierTextureNew);

            TweenTextureNewIntro = new LogicTweener(LeagueProgressionPanel, "/LeagueProgressionPanel/TierGroup/TweenTextureNewIntro");
            LogicElementList.Add(TweenTextureNewIntro);
            LeagueProgressionPanel.Children.Add(TweenTextureNewIntro);

            TierNumberGroup = new LogicGameObject(LeagueProgressionPanel, "/LeagueProgressionPanel/TierNumberGroup");
            LogicElementList.Add(TierNumberGroup);
            LeagueProgressionPanel.Children.Add(TierNumberGroup);

            TierNumber = new LogicLabel(LeagueProgressionPanel, "/LeagueProgressionPanel/TierNumberGroup/TierNumber");
            LogicElementList.Add(TierNumber);
            LeagueProgressionPanel.Children.Add(TierNumber);

            TweenNumberAlphaOut = new LogicTweener(LeagueProgressionPanel, "/LeagueProgressionPanel/TierNumberGroup/TweenNumberAlphaOut");
            LogicElementList.Add(TweenNumberAlphaOut);
            LeagueProgressionPanel.Children.Add(TweenNumberAlphaOut);

            AetherMasterRankGroup = new LogicGameObject(LeagueProgressionPanel, "/LeagueProgressionPanel/AetherMasterRankGroup");
            LogicElementList.Add(AetherMasterRankGroup);
            LeagueProgressionPanel.Children.Add(AetherMasterRankGroup);

            AetherMasterRank = new LogicLabel(LeagueProgressionPanel, "/LeagueProgressionPanel/AetherMasterRankGroup/AetherMasterRank");
            LogicElementList.Add(AetherMasterRank);
            LeagueProgressionPanel.Children.Add(AetherMasterRank);

            TweenRankAlphaOut = new LogicTweener(LeagueProgressionPanel, "/LeagueProgressionPanel/AetherMasterRankGroup/TweenRankAlphaOut");
            LogicElementList.Add(TweenRankAlphaOut);
            LeagueProgressionPanel.Children.Add(TweenRankAlphaOut);

            CalculatingLabel = new LogicLabel(LeagueProgressionPanel, "/LeagueProgressionPanel/AetherMasterRankGroup/CalculatingLabel");
            LogicElementList.Add(CalculatingLabel);
            LeagueProgressionPanel.Children.Add(CalculatingLabel);

            TierProgressionGroup = new LogicGameObject(LeagueProgressionPanel, "/LeagueProgressionPanel/TierProgressionGroup");
            LogicElementList.Add(TierProgressionGroup);
            LeagueProgressionPanel.Children.Add(TierProgressionGroup);

            Anchor_01 = new LogicGameObject(LeagueProgressionPanel, "/LeagueProgressionPanel/TierProgressionGroup/Anchor_01");
            LogicElementList.Add(Anchor_01);
            LeagueProgressionPanel.Children.Add(Anchor_01);

            Anchor_02 = new LogicGameObject(LeagueProgressionPanel, "/LeagueProgressionPanel/TierProgressionGroup/Anchor_02");
            LogicElementList.Add(Anchor_02);
            LeagueProgressionPanel.Children.Add(Anchor_02);

            Anchor_03 = new LogicGameObject(LeagueProgressionPanel, "/LeagueProgressionPanel/TierProgressionGroup/Anchor_03");
            LogicElementList.Add(Anchor_03);
            LeagueProgressionPanel.Children.Add(Anchor_03);

            Anchor_04 = new LogicGameObject(LeagueProgressionPanel, "/LeagueProgressionPanel/TierProgressionGroup/Anchor_04");
            LogicElementList.Add(Anchor_04);
            LeagueProgressionPanel.Children.Add(Anchor_04);

            Anchor_05 = new LogicGameObject(LeagueProgressionPanel, "/LeagueProgressionPanel/TierProgressionGroup/Anchor_05");
            LogicElementList.Add(Anchor_05);
            LeagueProgressionPanel.Children.Add(Anchor_05);

            ProgressLabel = new LogicLabel(LeagueProgressionPanel, "/LeagueProgressionPanel/ProgressLabel");
            LogicElementList.Add(ProgressLabel);
            LeagueProgressionPanel.Children.Add(ProgressLabel);

            IntroTween_ProgressLabel = new LogicTweener(LeagueProgressionPanel, "/LeagueProgressionPanel/IntroTween_ProgressLabel");
            LogicElementList.Add(IntroTween_ProgressLabel);
            LeagueProgressionPanel.Children.Add(IntroTween_ProgressLabel);
        }

        /// <summary>
        /// One wrapper per anchor object, filled in `InitializeLogicClass`; star panel `i` is
        /// attached to entry `i`.
        /// </summary>
        private IAnchorWrapper[] LeagueProgressionAnchors { get; set; }
        /// <summary>
        /// Stored so the progress-label steps, which run later inside the animation, compute the
        /// remaining points from the latest new value.
        /// </summary>
        private int mLeaguePointsNew;

        /// <summary>
        /// The extra dispose actions run before cleanup so that rank subscriptions are removed.
        /// Nulling the field keeps a second `Dispose` from running them again.
        /// </summary>
        public override void Dispose()
        {
            if (mAdditionalDisposeActions != null)
            {
                mAdditionalDisposeActions();
                mAdditionalDisposeActions = null;
            }

            CleanupOld();
            base.Dispose();
        }

        /// <summary>
        /// Called at the start of each `SetData` so a repeated call drops the previous animations
        /// and bindings before new ones are declared. The null check covers a call before any
        /// `CommonPrepare`.
        /// </summary>
        private void CleanupOld()
        {
            if (mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();
        }

        /// <summary>
        /// Wraps each anchor object so star panels can be attached to it. The new-tier texture
        /// starts hidden and is revealed only by the tier-change animation.
        /// </summary>
        protected override void InitializeLogicClass()
        {
            LeagueProgressionAnchors = new IAnchorWrapper[]
            {
                new DynamicAnchorWrapper(Anchor_01.ConnectorComponent.GameObject),
                new DynamicAnchorWrapper(Anchor_02.ConnectorComponent.GameObject),
                new DynamicAnchorWrapper(Anchor_03.ConnectorComponent.GameObject),
                new DynamicAnchorWrapper(Anchor_04.ConnectorComponent.GameObject),
                new DynamicAnchorWrapper(Anchor_05.ConnectorComponent.GameObject)
            };

            TierTextureNew.Visible = false;
        }

        /// <summary>
        /// Reward-screen path: old and new points come from reading `LeaguePoints` before and after
        /// `ApplyLeaguePointsReward`. They are then made tier-local, because `IsMetaUI` is passed
        /// as false.
        /// </summary>
        public void SetData(Action<IUserInterfaceBase, IAnchorWrapper> addPanel,
                            IRewardScreenStateViewModel rewardScreenStateViewModel,
                            Action<IUserInterfaceBase> removePanel,
                            IUIContext uiContext)
        {
            mIsCombatUI = true;
            mCheer = true;
            CleanupOld();
            CommonPrepare(addPanel, removePanel, uiContext);
            // Must be read before the reward is applied, otherwise old and new would be equal and
            // no progress would animate.
            int oldLeaguePoints = rewardScreenStateViewModel.LeaguePoints.Value;
            rewardScreenStateViewModel.ApplyLeaguePointsReward();
            int newLeaguePoints = rewardScreenStateViewModel.LeaguePoints.Value;
            SetupCommonProgressionAnimations(oldLeaguePoints,
                                             newLeaguePoints,
                                             rewardScreenStateViewModel.LeagueTierRewardData.PreviousLeagueTier,
                                             rewardScreenStateViewModel.LeagueTierRewardData.CurrentLeagueTier,
                                             mBindings,
                                             mAnimations,
                                             false,
                                             rewardScreenStateViewModel.LeagueRank);
            CommonInitialize();
        }

        /// <summary>
        /// Snapshot path: the same points and tier are passed as old and new, so only the initial
        /// layout and a same-tier step occur. `percentage` holds the raw league points, used
        /// unchanged as the star count.
        /// </summary>
        public void SetData(IClientPlayerInfo playerInfo,
                            ISeasonScoreService scoreService,
                            Action<IUserInterfaceBase, IAnchorWrapper> addPanel,
                            Action<IUserInterfaceBase> removeAndDisposePanel,
                            IUIContext uiContext,
                            ILeagueTierCalculator leagueTierCalculator)
        {
            CleanupOld();
            CommonPrepare(addPanel, removeAndDisposePanel, uiContext);
            SeasonAccountData playerSeasonAccountData = playerInfo.AccountMetagameplayData.SeasonAccountData;
            int percentage = playerSeasonAccountData.LeaguePoints;
            LeagueTier tier = leagueTierCalculator.GetTierForLeaguePoints(percentage);
            // Starts at 0. For the master tier the score request fills it later, and
            // `BindAetherMasterRank` waits on `ValueChanged` while it is still 0.
            ObservableInt rank = new ObservableInt();
            if (tier.Id == AetherMasterTierId)
                scoreService.CurrentScore(playerInfo.AccountHash).Then(s => rank.Value = s.Value.Score.Rank);

            SetupCommonProgressionAnimations(percentage,
                                             percentage,
                                             tier,
                                             tier,
                                             mBindings,
                                             mAnimations,
                                             true,
                                             rank);

            CommonInitialize();
        }

        /// <summary>
        /// Live path: the score is refreshed first. Visibility follows a binding, and
        /// `OnPlayerLeagueTierChanged` re-runs each time the current tier, points or rank changes.
        /// Storing `mPlayerViewModel` also makes `Show` and `Hide` do nothing, so the binding alone
        /// controls visibility.
        /// </summary>
        public void SetData(Action<IUserInterfaceBase, IAnchorWrapper> addPanel, Action<IUserInterfaceBase> removePanel, IPlayerViewModel playerViewModel, IObservableValue<bool> isParentVisible, IUIContext uiContext)
        {
            mIsCombatUI = false;
            mPlayerViewModel = playerViewModel;

            IPlayerSeasonViewModel playerLeagueViewModel = playerViewModel.PlayerSeasonViewModel;
            playerLeagueViewModel.RefreshScore();

            CleanupOld();
            CommonPrepare(addPanel, removePanel, uiContext);
            // The panel is visible only while a tier exists and the parent is visible.
            mBindings.MultiBind(playerLeagueViewModel.CurrentTier,
                               isParentVisible,
                               this.Visible(),
                               (currentTier, parentVisible) => currentTier != null && parentVisible);
            // `Hierarchical.Bind` dispatches the handler on the UI update dispatcher and supplies
            // the bindings and animations repositories it receives.
            mBindings.MultiValue(playerLeagueViewModel.CurrentTier, playerLeagueViewModel.ObLeaguePoints, playerLeagueViewModel.Rank, Hierarchical.Bind<LeagueTier, int, int>(OnPlayerLeagueTierChanged, uiContext.UpdateDispatcher));

            CommonInitialize();
        }

        /// <summary>
        /// A null tier is ignored; the visibility binding already hides the panel in that case. The
        /// rank comes from the view model's observable rather than the `rank` argument, so later
        /// rank changes can still reach the label.
        /// </summary>
        private void OnPlayerLeagueTierChanged(LeagueTier tier, int leaguePoints, int rank, BindingRepository bindings, AnimationRepository animations)
        {
            if (tier != null)
            {
                IObservableValue<int> newAethermasterRank = this.mPlayerViewModel.PlayerSeasonViewModel.Rank;
                SetupCommonProgressionAnimations(leaguePoints, leaguePoints, tier, tier, bindings, animations, true, newAethermasterRank);
            }
        }

        /// <summary>
        /// Stores the callbacks and context that `CreateProgressStarPanel` uses and creates a fresh
        /// animation repository, which the caller must later initialize.
        /// </summary>
        private void CommonPrepare(Action<IUserInterfaceBase, IAnchorWrapper> addPanel, Action<IUserInterfaceBase> removePanel, IUIContext uiContext)
        {
            this.mUiContext = uiContext;
            mAddPanel = addPanel;
            mRemovePanel = removePanel;
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
        }

        /// <summary>
        /// Activates everything declared by the preceding setup; bindings declared after this point
        /// are not covered by this call.
        /// </summary>
        private void CommonInitialize()
        {
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// Builds the starting layout from the old tier and queues the animation to the new state.
        /// For the reward screen, points are made local to their tier. For example, with a lower
        /// bound of 20, old 23 and new 25 become 3 and 5 active stars. The chain first waits, then
        /// either fills stars within the same tier or hands over to `SetupTierChangeAnimation`.
        /// </summary>
        private void SetupCommonProgressionAnimations(int leaguePointsOld,
                                                      int leaguePointsNew,
                                                      LeagueTier oldTier,
                                                      LeagueTier newTier,
                                                      BindingRepository bindings,
                                                      AnimationRepository animations,
                                                      bool IsMetaUI,
                                                      IObservableValue<int> newAethermasterRank)
        {
            mLeaguePointsNew = leaguePointsNew;

            // The old tier decides the starting layout, the new tier the layout after the
            // animation.
            bool isOldTierAetherMaster = oldTier.Id == AetherMasterTierId;
            bool isNewTierAetherMaster = newTier.Id == AetherMasterTierId;
            int oldLocalLeaguePoints = IsMetaUI ? leaguePointsOld : leaguePointsOld - oldTier.LowerLeaguePointsBound;
            int newLocalLeaguePoints = IsMetaUI ? leaguePointsNew : leaguePointsNew - newTier.LowerLeaguePointsBound;

            // Falls back to the new tier's icon when the old tier has no icon path.
            string tierPath = String.IsNullOrEmpty(oldTier.TierIconResourcePath) ? newTier.TierIconResourcePath : oldTier.TierIconResourcePath;

            bindings.BindOnce<string, string>(tierPath, TierTexture.Texture(), IconPathes.Full);
            bindings.BindOnce<string, string>(newTier.TierIconResourcePath, TierTextureNew.Texture(), IconPathes.Full);
            bindings.BindOnce(isOldTierAetherMaster, AetherMasterRankGroup.Visible());
            bindings.BindOnce(!isOldTierAetherMaster, TierNumberGroup.Visible());
            bindings.BindOnce(LocalizationManager.Instance.TranslateText(oldTier.Name), TierNumber.Text());

            // Set before the stars are rebuilt, so new star panels start with the old count.
            mActiveStars.Value = oldLocalLeaguePoints;

            ClearStars();
            // The master tier shows a rank instead of stars, so no stars are built for it.
            if (!isOldTierAetherMaster)
            {
                SetupStars(oldTier, true);
            }

            IAnimationChain animation = animations.TriggerImmediate();

            animation = animation.Wait(delay: 1);

            // Tiers are treated as the same when their lower bounds match; ids are not compared
            // here.
            if (oldTier.LowerLeaguePointsBound == newTier.LowerLeaguePointsBound)
            {
                animation = animation.Do(() => mActiveStars.Value = newLocalLeaguePoints);

                // Remaining points are upper bound minus new points plus one. For example, an
                // upper bound of 29 and 25 points gives 5.
                if (!isNewTierAetherMaster && mIsCombatUI)
                    animation = animation.Do(() =>
                                             ProgressLabel.Text =
                                             LocalizationManager.Instance.TranslateText("LeagueProgressionPanel_ProgressLabel",
                                                 newTier.UpperLeaguePointsBound - mLeaguePointsNew + 1))
                                         .Tween(IntroTween_ProgressLabel);
                if (isNewTierAetherMaster)
                    animation = animation.Do(() => BindAetherMasterRank(AetherMasterRank, newAethermasterRank));
            }
            else
            {
                SetupTierChangeAnimation(ref animation, newLocalLeaguePoints, oldTier, newTier, isNewTierAetherMaster, newAethermasterRank);
            }
        }

        /// <summary>
        /// Extends the caller's chain by reference. A promotion (higher lower bound) first flashes
        /// the stars with a sound. Then the old stars hide, the new icon fades in if it differs,
        /// and the old stars are removed before either the rank or the new stars and number appear.
        /// </summary>
        private void SetupTierChangeAnimation(ref IAnimationChain animation,
                                              int newCurrentLeaguePoints,
                                              LeagueTier oldTier,
                                              LeagueTier newTier,
                                              bool isNewTierAetherMaster,
                                              IObservableValue<int> newAethermasterRank)
        {
            if (newTier.LowerLeaguePointsBound > oldTier.LowerLeaguePointsBound)
                animation = animation
                    .Do(() => SoundManager.PlaySound("Sound/UI/Skill_activated_0001", AudioChannel.ChannelType.UserInterface))
                    .Do(() => mStarPanels.Apply(p => p.FlashStar()))
                    .Wait(delay: 0.5f);

            animation = animation.Do(() => mStarsVisible.Value = false)
                                 .Wait(delay: 0.25f);

            if (oldTier.TierIconResourcePath != newTier.TierIconResourcePath)
                animation = animation
                    .Do(() => TierTextureNew.Visible = true)
                    .Do(() => SoundManager.PlaySound("Sound/UI/Show_Window_Head_0000", AudioChannel.ChannelType.UserInterface))
                    .Tween(TweenTextureNewIntro);

            animation = animation.Do(ClearStars);

            if (isNewTierAetherMaster)
            {
                // The rank tween runs forward to fade out. The text is set at 0.24, just before
                // the reverse tween starts at 0.25, so the swap happens while the label is faded.
                animation = animation
                    .Do(() => TierNumberGroup.Visible = false)
                    .Parallel(c => c.Tween(TweenRankAlphaOut),
                              c => c.Do(() => AetherMasterRankGroup.Visible = true),
                              c =>
                              c.Wait(delay: 0.24f)
                               .Do(() => BindAetherMasterRank(AetherMasterRank, newAethermasterRank)),
                              c =>
                              c.Wait(delay: 0.25f)
                               .Tween(TweenRankAlphaOut, AnimationDirection.Backward));
            }
            else
            {
                // The count is reset to 0 before the new tier's stars are built hidden, so they
                // start empty. Promote versus demote sound is chosen by comparing lower bounds.
                // After the number cross-fade the stars are revealed and then filled to the new
                // local points.
                animation = animation
                    .Do(() => mActiveStars.Value = 0)
                    .Do(() => SetupStars(newTier, false))
                    .Do(() => AetherMasterRankGroup.Visible = false)
                    .Do(() => TierNumberGroup.Visible = true)
                    .Do(() => SoundManager.PlaySound(oldTier.LowerLeaguePointsBound < newTier.LowerLeaguePointsBound ? "Sound/UI/Promote_Tier_0000" : "Sound/UI/Demote_Tier_0000", AudioChannel.ChannelType.UserInterface))
                    .Parallel(c => c.Tween(TweenNumberAlphaOut),
                              c =>
                              c.Wait(delay: 0.24f)
                               .Do(() => TierNumber.Text = LocalizationManager.Instance.TranslateText(newTier.Name)),
                              c =>
                              c.Wait(delay: 0.25f)
                               .Tween(TweenNumberAlphaOut, AnimationDirection.Backward))
                    .Do(() => mStarsVisible.Value = true)
                    .Wait(delay: 0.25f)
                    .Do(() => mActiveStars.Value = newCurrentLeaguePoints);

                if (mIsCombatUI)
                    animation = animation
                        .Do(() => ProgressLabel.Text =
                            LocalizationManager.Instance.TranslateText("LeagueProgressionPanel_ProgressLabel",
                                newTier.UpperLeaguePointsBound - mLeaguePointsNew + 1))
                        .Tween(IntroTween_ProgressLabel);
            }

            // A trailing pause after the last step of the chain.
            animation = animation.Wait(delay: 0.25f);
        }

        /// <summary>
        /// A non-zero rank is written at once with a trailing period. Zero is treated as not yet
        /// known: the label then waits for `ValueChanged` and writes the later value without the
        /// period. The unsubscription is queued for `Dispose`. In both cases `CalculatingLabel` is
        /// hidden once a rank appears.
        /// </summary>
        private void BindAetherMasterRank(ILogicLabel aetherMasterRankLabel, IObservableValue<int> newAethermasterRank)
        {
            if (newAethermasterRank.Value != 0)
            {
                aetherMasterRankLabel.Text = string.Format("{0}.", newAethermasterRank.Value.ToString(CultureInfo.InvariantCulture));
                CalculatingLabel.Visible = false;
                if (mCheer)
                    SoundManager.PlaySound("Sound/Crowd/Ambience_Crowd_Cheer_02_0001", AudioChannel.ChannelType.UserInterface);
            }
            else
            {
                Action<int> valueChange = v =>
                                          {
                                              aetherMasterRankLabel.Text = v.ToString(CultureInfo.InvariantCulture);
                                              CalculatingLabel.Visible = false;
                                              if (mCheer)
                                                  SoundManager.PlaySound("Sound/Crowd/Ambience_Crowd_Cheer_02_0001", AudioChannel.ChannelType.UserInterface);
                                          };
                newAethermasterRank.ValueChanged += valueChange;
                mAdditionalDisposeActions += () => newAethermasterRank.ValueChanged -= valueChange;
            }
        }

        /// <summary>
        /// One star per point in the tier's range. For example, bounds 20 and 25 give 5 stars,
        /// placed on anchors 0 to 4.
        /// </summary>
        private void SetupStars(LeagueTier tier, bool isStarsVisible)
        {
            int numberOfStars = tier.UpperLeaguePointsBound - tier.LowerLeaguePointsBound;

            for (int starIdx = 0; starIdx < numberOfStars; starIdx++)
            {
                CreateProgressStarPanel(isStarsVisible, starIdx);
            }

            SetTierProgressionGroupRotation();
        }

        /// <summary>
        /// Uses `mRemovePanel`, so it depends on `CommonPrepare` having run; it is also queued as
        /// an animation step during tier changes.
        /// </summary>
        private void ClearStars()
        {
            if (mStarPanels != null)
            {
                mStarPanels.Apply(s => mRemovePanel(s));
                mStarPanels.Clear();
            }
        }

        /// <summary>
        /// The group is turned 16 per star beyond the first. For example, 5 stars give 64 and 1
        /// star gives 0.
        /// </summary>
        private void SetTierProgressionGroupRotation()
        {
            TierProgressionGroup.Rotation = (mStarPanels.Count - 1) * 16;
        }

        /// <summary>
        /// The panel joins `mStarPanels` before the host attaches it at anchor `i`. It is drawn one
        /// depth above this panel and receives the shared observables before `Show`. Its star
        /// visibility is then set without animation.
        /// </summary>
        private void CreateProgressStarPanel(bool isStarsVisible, int i)
        {
            ProgressStarPanelLogic panel = new ProgressStarPanelLogic(null);

            mStarPanels.Add(panel);

            mAddPanel.Invoke(panel, this.LeagueProgressionAnchors[i]);
            panel.Panel.Depth = LeagueProgressionPanel.Depth + 1;
            panel.SetData(i, mActiveStars, mStarsVisible, mUiContext);
            panel.Show();
            panel.StarVisibleInstant(isStarsVisible);
        }

        /// <summary>
        /// Skipped in the live view-model mode, where the visibility binding decides whether the
        /// panel is shown.
        /// </summary>
        public override void Show()
        {
            if (mPlayerViewModel == null)
                base.Show();
        }

        /// <summary>
        /// Skipped in the live view-model mode for the same reason as `Show`.
        /// </summary>
        public override void Hide()
        {
            if (mPlayerViewModel == null)
                base.Hide();
        }
    }
}
