/*
 * Builds a post-match dialog that shows progress stars toward a mission bonus and a crate labelled
 * with the soft-currency reward. The constructor binds the logic elements to prefab paths. SetData
 * must run before the panel is shown: it picks the open or closed crate, fills the stars and
 * registers the show and hide animation sequences. In the claimable case the reward is claimed at
 * once, this panel's claim button hides it, and the hide sequence ends by invoking the caller's
 * continue callback. Otherwise the caller's continue button is shown instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.MatchesPlayedDialogPanel;
using RENSAREN.Client.Interfaces.ViewModels.CombatUi;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.ProgressStarPanel;
using UnityEngine;
using Dalvevio.Unity.NGUI.DataBinding;


namespace RENSAREN.Client.UserInterface.MatchesPlayedDialogPanel
{
    public class MatchesPlayedDialogPanelLogic :
        AParsedUserInterfaceBase, IMatchesPlayedDialogPanel
    {
        #region LogicInstances
        //BEGIN DISPLAYED LOGIC INSTANCES
        public ILogicPanel MatchesPlayedDialogPanel
        {
            get;
            private set;
        }

        public ILogicTweener IntroTween
        {
            get;
            private set;
        }

        public ILogicTweener OutroTween
        {
            get;
            private set;
        }

        public ILogicTablePositioned ContentTable
        {
            get;
            private set;
        }

        public ILogicLabel Title
        {
            get;
            private set;
        }

        public ILogicSimpleTexture ClosedCrate
        {
            get;
            private set;
        }

        public ILogicLabel RewardClosed
        {
            get;
            private set;
        }

        public ILogicSimpleTexture OpenCrate
        {
            get;
            private set;
        }

        public ILogicLabel RewardOpen
        {
            get;
            private set;
        }

        public ILogicGameObject ClaimButtonGroup
        {
            get;
            private set;
        }

        public ILogicButton ClaimButton
        {
            get;
            private set;
        }
        #endregion

        /// <summary>
        /// These fields are filled by SetData and stay null until it runs.
        /// </summary>
        Action<ILogicElement, MouseActionEventArgs> mContinueAction;
        IRewardScreenStateViewModel mRewardScreenStateViewModel;
        ILogicButton mContinueButton;
        /// <summary>
        /// Initialized at the end of SetData and disposed in Dispose.
        /// </summary>
        readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// Created only in SetData, which is why Dispose checks it for null.
        /// </summary>
        AnimationRepository mAnimations;
        IUIContext mUiContext;

        public MatchesPlayedDialogPanelLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/MatchesPlayedDialogPanel", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Each element gets the root panel as parent and a path inside the prefab, and is added to
        /// both LogicElementList and the panel's Children. Nested elements such as RewardClosed are
        /// still registered as direct children of the root panel. Panel is set to the root so the
        /// base class works on it.
        /// </summary>
        void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();
            MatchesPlayedDialogPanel = new LogicPanel(null, "/MatchesPlayedDialogPanel/MatchesPlayedDialogPanel");
            Panel = MatchesPlayedDialogPanel;
            IntroTween = new LogicTweener(MatchesPlayedDialogPanel, "/MatchesPlayedDialogPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            MatchesPlayedDialogPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(MatchesPlayedDialogPanel, "/MatchesPlayedDialogPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            MatchesPlayedDialogPanel.Children.Add(OutroTween);
            ContentTable = new LogicTablePositioned(MatchesPlayedDialogPanel, "/MatchesPlayedDialogPanel/ContentTable");
            LogicElementList.Add(ContentTable);
            MatchesPlayedDialogPanel.Children.Add(ContentTable);
            Title = new LogicLabel(MatchesPlayedDialogPanel, "/MatchesPlayedDialogPanel/Title");
            LogicElementList.Add(Title);
            MatchesPlayedDialogPanel.Children.Add(Title);
            ClosedCrate = new LogicSimpleTexture(MatchesPlayedDialogPanel, "/MatchesPlayedDialogPanel/RewardTextureGroup/ClosedCrate");
            LogicElementList.Add(ClosedCrate);
            MatchesPlayedDialogPanel.Children.Add(ClosedCrate);
            RewardClosed = new LogicLabel(MatchesPlayedDialogPanel, "/MatchesPlayedDialogPanel/RewardTextureGroup/ClosedCrate/RewardClosed");
            LogicElementList.Add(RewardClosed);
            MatchesPlayedDialogPanel.Children.Add(RewardClosed);
            OpenCrate = new LogicSimpleTexture(MatchesPlayedDialogPanel, "/MatchesPlayedDialogPanel/RewardTextureGroup/OpenCrate");
            LogicElementList.Add(OpenCrate);
            MatchesPlayedDialogPanel.Children.Add(OpenCrate);
            RewardOpen = new LogicLabel(MatchesPlayedDialogPanel, "/MatchesPlayedDialogPanel/RewardTextureGroup/OpenCrate/RewardOpen");
            LogicElementList.Add(RewardOpen);
            MatchesPlayedDialogPanel.Children.Add(RewardOpen);
            ClaimButtonGroup = new LogicGameObject(MatchesPlayedDialogPanel, "/MatchesPlayedDialogPanel/ClaimButtonGroup");
            LogicElementList.Add(ClaimButtonGroup);
            MatchesPlayedDialogPanel.Children.Add(ClaimButtonGroup);
            ClaimButton = new LogicButton(MatchesPlayedDialogPanel, "/MatchesPlayedDialogPanel/ClaimButtonGroup/ClaimButton");
            LogicElementList.Add(ClaimButton);
            MatchesPlayedDialogPanel.Children.Add(ClaimButton);
        }

        public override void Dispose()
        {
            // Detaches the handler that SetData attaches only in the claimable case.
            ClaimButton.OnClick -= OnContinueClicked;

            if (mAnimations != null)
                mAnimations.Dispose();

            mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(IRewardScreenStateViewModel rewardScreenStateViewModel, ILogicButton continueButton, Action<ILogicElement, MouseActionEventArgs> continueAction, IUIContext uiContext)
        {
            mUiContext = uiContext;
            // uiContext must be non-null, because its update dispatcher drives every animation
            // sequence registered below.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mContinueButton = continueButton;
            mRewardScreenStateViewModel = rewardScreenStateViewModel;
            mContinueAction = continueAction;

            // Invariant culture keeps the number's formatting independent of the player's locale.
            // Both labels get the same text, so the amount shows whichever crate is visible.
            var value = mRewardScreenStateViewModel.MissionBonusSoftCurrrencyReward.ToString(CultureInfo.InvariantCulture);
            RewardClosed.Text = value;
            RewardOpen.Text = value;

            // The claim check and the claim itself happen before SetupStars calls
            // ApplyMissionBonusPointReward. Reordering these calls changes which state the view
            // model sees.
            if (mRewardScreenStateViewModel.CanClaimAfterMissionBonusPointApply())
            {
                OpenCrate.Visible = true;
                ClosedCrate.Visible = false;
                mRewardScreenStateViewModel.ClaimMissionBonusReward();
                ClaimButton.OnClick += OnContinueClicked;
                mContinueButton.Visible = false;

                // The claim path's hide sequence disables the claim button first, so it cannot
                // fire Hide again while the sequence runs. It plays a sound, waits one second and
                // reports the hide as finished. It then calls the continue action with null
                // arguments, so that callback must accept nulls.
                mAnimations.OnHide(this)
                    .Do(() => ClaimButton.IsEnabled = false)
                    .Parallel(_ => _.Do(() => SoundManager.PlaySound("Sound/UI/Value_Highlighted_0002", AudioChannel.ChannelType.UserInterface)))
                    .Wait(1.0f)
                    .Do(() => base.HideFinished())
                    .Do(() => mContinueAction(null, null));
            }
            else
            {
                // With no claim, the claim button group is hidden and OnContinueClicked is never
                // attached. Moving on is left to the caller's continue button.
                OpenCrate.Visible = false;
                ClosedCrate.Visible = true;
                ClaimButtonGroup.Visible = false;
                mContinueButton.Visible = true;

                // This hide sequence plays the outro tween and does not call the continue action.
                mAnimations.OnHide(this)
                    .Do(() => SoundManager.PlaySound("Sound/UI/Show_Window_Head_0000", AudioChannel.ChannelType.UserInterface))
                    .Tween(OutroTween)
                    .Do(base.HideFinished);
            }

            SetupStars();

            // The show sequence is the same in both branches: a sound, the intro tween, then
            // ShowFinished.
            mAnimations.OnShow(this)
                .Do(() => SoundManager.PlaySound("Sound/UI/Show_Window_Head_0000", AudioChannel.ChannelType.UserInterface))
                .Tween(IntroTween)
                .Do(base.ShowFinished);

            // Initialization comes after both sequences are registered.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        void SetupStars()
        {
            // The count is read before ApplyMissionBonusPointReward, so it is the value before
            // this match's point.
            var currentNumStars = mRewardScreenStateViewModel.AccounMetaDataViewModel.MissionBonusPoints.Value;
            var numStarsToAdd = mRewardScreenStateViewModel.HasMissionBonusPointReward() ? 1 : 0;
            mRewardScreenStateViewModel.ApplyMissionBonusPointReward();

            // One star is created per point needed. Filled stars are used up first, then the newly
            // gained one. Example: 5 needed, 2 current, 1 to add gives stars 0 and 1 filled, star
            // 2 marked as new, and stars 3 and 4 empty. If current is already 5 or more, every
            // star is filled and none is marked new.
            for (var i = 0; i < mRewardScreenStateViewModel.AmountOfMissionBonusPointsNeededForReward; i++)
            {
                var star = new ProgressStarPanelLogic(null);
                ContentTable.Add(star);
                // The first flag marks a star already earned. The second marks the star gained
                // now, which is set only once earlier stars run out.
                star.SetData(currentNumStars > 0, currentNumStars <= 0 && numStarsToAdd > 0, mUiContext);

                if (currentNumStars > 0)
                    currentNumStars--;
                else if (numStarsToAdd > 0)
                    numStarsToAdd--;
            }

            // Lays out the stars in the table only after all of them have been added.
            ContentTable.Reposition();
            // The title reads MissionBonusPoints again after the apply call. With the example
            // above it shows 3 of 5, not 2.
            Title.Text = LocalizationManager.Instance.TranslateText("MatchesPlayedDialog_MatchesPlayedCount", mRewardScreenStateViewModel.AccounMetaDataViewModel.MissionBonusPoints.Value, mRewardScreenStateViewModel.AmountOfMissionBonusPointsNeededForReward);
        }

        void OnContinueClicked(ILogicElement logicelement, MouseActionEventArgs mouseactioneventargs)
        {
            // Hide runs the hide sequence registered in SetData, which in the claimable case ends
            // by calling the continue action.
            Hide();
        }
    }
}
