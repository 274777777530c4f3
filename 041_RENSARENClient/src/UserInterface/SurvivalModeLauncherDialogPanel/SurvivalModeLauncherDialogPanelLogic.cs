/*
 * Runs a dialog panel that shows the player's survival-mode leaderboard score and rank and lets
 * them start a ranked match or close the dialog. The constructor builds logic wrappers for the
 * prefab's UI elements by hierarchy path. SetData must be called next: it stores the callbacks,
 * binds the observable score and rank strings to their labels, wires both buttons and sets up the
 * show/hide animations. The score arrives later through a leaderboard promise, so the labels show
 * placeholders until it resolves. Dispose clears the delay-task fields and the bindings before the
 * base class.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.DataMining.Interfaces.Scores;
using Dalvevio.Unity;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.SurvivalModeLauncherDialogPanel;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Utilities;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.UserInterface.SurvivalModeLauncherDialogPanel
{
    public class SurvivalModeLauncherDialogPanelLogic : AParsedUserInterfaceBase, ISurvivalModeLauncherDialogPanel
    {
        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// Starts true; Show and Hide keep it in step with visibility before calling the base
        /// class.
        /// </summary>
        private readonly IObservableVariable<bool> mIsVisible = new ObservableBool(true);
        /// <summary>
        /// Placeholder text that stays on the label until SetCurrentScore replaces it once the
        /// leaderboard promise resolves.
        /// </summary>
        private readonly IObservableVariable<string> mScore = new ObservableString("...");
        private readonly IObservableVariable<string> mRank = new ObservableString("...");

        private AnimationRepository mAnimations;

        private Action mCloseCallback;
        private Func<MatchType, IPromise<Nothing>> mShowLoadout;
        /// <summary>
        /// Set while a ranked start is pending and cleared on success or error; while it is set,
        /// further clicks on PlayLeagueButton are ignored.
        /// </summary>
        private bool mStartMatchClicked;

        private DelayTask mMapUpdateTask;

        private DelayTask mPanelUpdateTask;

        private IUIContext mUiContext;

        private ISurvivalModeViewModel mSurvivalModeViewModel;

        public ILogicPanel SurvivalModeLauncherDialogPanel { get; private set; }

        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }


        public ILogicButton CancelButton { get; private set; }

        public ILogicGameObject Anchor_LeagueProgression { get; private set; }

        public ILogicLabel StandingsLabel { get; private set; }
        public ILogicLabel RankLabel { get; private set; }
        public ILogicGameObject PlayLeagueButtonGroup { get; private set; }
        public ILogicButton PlayLeagueButton { get; private set; }
        
        /// <summary>
        /// Loads the panel from the given asset bundle under the fixed resource path, then creates
        /// the logic elements so the properties exist before SetData runs.
        /// </summary>
        public SurvivalModeLauncherDialogPanelLogic(UnityEngine.AssetBundle source) : base("UserInterface/MetaUI/Panels/SurvivalModeLauncherDialogPanel", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Each element gets the panel as parent and a path under the panel root, and is added to
        /// both LogicElementList and the panel's Children; the panel itself is only assigned to
        /// Panel, not listed.
        /// </summary>
        private void CreateLogicInstances()
        {
          
            LogicElementList = new List<ILogicElement>();
            SurvivalModeLauncherDialogPanel = new LogicPanel(null, "/SurvivalModeLauncherDialogPanel/SurvivalModeLauncherDialogPanel");
            Panel = SurvivalModeLauncherDialogPanel;
            IntroTween = new LogicTweener(SurvivalModeLauncherDialogPanel, "/SurvivalModeLauncherDialogPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            SurvivalModeLauncherDialogPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(SurvivalModeLauncherDialogPanel, "/SurvivalModeLauncherDialogPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            SurvivalModeLauncherDialogPanel.Children.Add(OutroTween);
          
            CancelButton = new LogicButton(SurvivalModeLauncherDialogPanel, "/SurvivalModeLauncherDialogPanel/TitleGroup/CancelButtonGroup/CancelButton");
            LogicElementList.Add(CancelButton);
            SurvivalModeLauncherDialogPanel.Children.Add(CancelButton);
            Anchor_LeagueProgression = new LogicGameObject(SurvivalModeLauncherDialogPanel, "/SurvivalModeLauncherDialogPanel/RandomGroup/StandingsGroup/ScaleParent/Anchor_LeagueProgression");
            LogicElementList.Add(Anchor_LeagueProgression);
            SurvivalModeLauncherDialogPanel.Children.Add(Anchor_LeagueProgression);
            StandingsLabel = new LogicLabel(SurvivalModeLauncherDialogPanel, "/SurvivalModeLauncherDialogPanel/RandomGroup/StandingsGroup/StandingsGroup/StandingsLabel");
            LogicElementList.Add(StandingsLabel);
            SurvivalModeLauncherDialogPanel.Children.Add(StandingsLabel);
            RankLabel = new LogicLabel(SurvivalModeLauncherDialogPanel, "/SurvivalModeLauncherDialogPanel/RandomGroup/StandingsGroup/StandingsGroup/RankLabel");
            LogicElementList.Add(RankLabel);
            SurvivalModeLauncherDialogPanel.Children.Add(RankLabel);
            PlayLeagueButtonGroup = new LogicGameObject(SurvivalModeLauncherDialogPanel, "/SurvivalModeLauncherDialogPanel/RandomGroup/PlayLeagueGroup/PlayLeagueButtonGroup");
            LogicElementList.Add(PlayLeagueButtonGroup);
            SurvivalModeLauncherDialogPanel.Children.Add(PlayLeagueButtonGroup);
            PlayLeagueButton = new LogicButton(SurvivalModeLauncherDialogPanel, "/SurvivalModeLauncherDialogPanel/RandomGroup/PlayLeagueGroup/PlayLeagueButtonGroup/PlayLeagueButton");
            LogicElementList.Add(PlayLeagueButton);
            SurvivalModeLauncherDialogPanel.Children.Add(PlayLeagueButton);
        }


        #region DefaultLogic

        protected override void InitializeLogicClass()
        {
        }

        /// <summary>
        /// uiContext must not be null, because its UpdateDispatcher is read at once, and
        /// ownPlayerIdentity must parse as a Guid or the constructor below throws before any
        /// binding or click handler is set up.
        /// </summary>
        public void SetData(ISurvivalModeViewModel survivalModeViewModel, Func<MatchType, IPromise<Nothing>> showLoadout, Action closeCallback, Action<IUserInterfaceBase, IAnchorWrapper> addPanel, IPlayerViewModel playerViewModel, Action<IUserInterfaceBase> removePanel, IUIContext uiContext, string ownPlayerIdentity)
        {

            mSurvivalModeViewModel = survivalModeViewModel;
            mUiContext = uiContext;
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mCloseCallback = closeCallback;
            mShowLoadout = showLoadout;
            ISimpleLeaderBoardViewModel leaderBoard = mSurvivalModeViewModel.GetSurvivalModeLeaderBoard();
            // The lookup is asynchronous; the dialog keeps showing the placeholder text until this
            // promise completes.
            IPromise<Dalvevio.DataMining.Interfaces.Scores.Score> scorePromis = leaderBoard.GetEntryForIdentity(new Guid(ownPlayerIdentity));
            scorePromis.Then(p => SetCurrentScore(p.Value));
            // The value is already a string, so the invariant-culture conversion leaves it
            // unchanged; localisation happens earlier in SetCurrentScore.
            mBindings.Bind(mScore, StandingsLabel.Text(), s => s.ToString(CultureInfo.InvariantCulture));
            
            mBindings.Bind(mRank, RankLabel.Text(), s => s.ToString(CultureInfo.InvariantCulture));
            mBindings.Click(PlayLeagueButton, OnStartRankedMatchClicked);
            // Cancel calls the close callback directly, without touching the pending-start flag.
            mBindings.Click(CancelButton, closeCallback);
            // Pairs the intro and outro tweeners with the show and hide sounds for this panel.
            mAnimations.BindBasicShowHideAnimation("Sound/UI/Show_Dialogue_0001", "Sound/UI/Hide_Dialogue_0000", IntroTween, OutroTween, this);
            // Called after every Bind and Click has been registered so all of them are activated
            // together.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        private void SetCurrentScore(Score score)
        {
            // A rank of -1 marks a player with no leaderboard entry: the score label is emptied
            // and the rank label shows the not-ranked text. For Rank 12 and Value 3400, the score
            // text is formatted with 3400 and the rank text with 12.
            mScore.Value = score.Rank == -1 ? string.Empty : LocalizationManager.Instance.TranslateText("SurvivalMode_ScoreFlavorText", score.Value);
            mRank.Value = score.Rank == -1 ? LocalizationManager.Instance.TranslateText("SurvivalMode_NotRankedYet_ScoreDisplay") : LocalizationManager.Instance.TranslateText("SurvivalMode_Rank", score.Rank);
        }

        /// <summary>
        /// Takes the field by ref so it can be set to null; the task is aborted and then removed
        /// from the dispatcher, and a second call on the same field does nothing.
        /// </summary>
        private void DisposeUpdateTask(ref DelayTask updateTask)
        {
            if (updateTask != null)
            {
                updateTask.Abort();
                mUiContext.UpdateDispatcher.Unschedule(updateTask);
                updateTask = null;
            }
        }

        private void OnStartRankedMatchClicked()
        {
            // Guards against double clicks opening the loadout twice while the first request is
            // still pending.
            if (mStartMatchClicked)
                return;

            mStartMatchClicked = true;
            mShowLoadout
                .Invoke(MatchType.Ranked)
                .Then(p =>
                {
                    // The dialog is closed first and the flag cleared afterwards, so a click
                    // arriving before the close finishes is still ignored.
                    mCloseCallback();
                    mStartMatchClicked = false;
                })
                .OnError(p =>
                {
                    // Clearing the flag before showing the error lets the player try again after
                    // dismissing the message.
                    mStartMatchClicked = false;
                    OnLoadoutError(p.Error.Message);
                });
        }

        private void OnLoadoutError(string errorLogMessage)
        {
            // The player sees a fixed localized message and the dismiss callback does nothing; the
            // raw error text goes only to the warning log below.
            mUiContext.ErrorView.ShowErrorMessage(LocalizationManager.Instance.TranslateText("OkDialogue_LoadoutCouldNotBeRetrievedMessage"), () =>
            {

            });
            Logger.Warning("LeagueLauncherDialogPanelLogic.OnLoadoutError():  Error:\n{0}", errorLogMessage);
        }
       

        /// <summary>
        /// Both update tasks are aborted and unscheduled before the bindings are released, and the
        /// base class is disposed last.
        /// </summary>
        public override void Dispose()
        {
            DisposeUpdateTask(ref mMapUpdateTask);
            DisposeUpdateTask(ref mPanelUpdateTask);
            mBindings.Dispose();
            base.Dispose();
        }

        public override void Show()
        {
            // The flag is updated before the base class shows the panel, so anything observing it
            // already sees the new state.
            mIsVisible.Value = true;
            base.Show();
        }

        public override void Hide()
        {
            mIsVisible.Value = false;
            base.Hide();
        }

        #endregion

      
    }
}
