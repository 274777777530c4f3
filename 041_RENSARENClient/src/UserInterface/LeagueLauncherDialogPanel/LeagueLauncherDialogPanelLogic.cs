/*
 * Drives a league launcher dialog: the constructor wraps fixed prefab paths as logic elements, and
 * SetData wires them to a league view model, a ranked-match loadout callback and a nested league
 * progression panel. The view model's IsValidSeason flag switches between a playable state and an
 * inactive state with a countdown to the next season. Delay tasks on the shared update dispatcher
 * refresh the header once the current season ends. Per-frame Update ticks the countdown until the
 * next season starts. SetData must run before the panel is shown, updated or disposed, because
 * every later method uses the context and view model it stores.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Implementations.Adaptions.Wrapper;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.LeagueLauncherDialogPanel;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.LeagueProgressionPanel;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Time;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using UnityEngine;
using Logger = RENSAREN.Core.Compability.Logging.Logger;
using RENSAREN.Client.Interfaces.UserInterface;

namespace RENSAREN.Client.UserInterface.LeagueLauncherDialogPanel
{
    public class LeagueLauncherDialogPanelLogic : AParsedUserInterfaceBase, ILeagueLauncherDialogPanel, IUpdatableSystem
    {
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Starts true and is handed to the nested progression panel, so Show and Hide here also
        /// reach that panel through this shared observable.
        /// </summary>
        private readonly Dalvevio.Unity.NGUI.DataBinding.IObservableVariable<bool> mIsVisible =
            new Dalvevio.Unity.NGUI.DataBinding.ObservableBool(true);

        private AnimationRepository mAnimations;
        private ILeagueViewModel mLeagueViewModel;
        private Action mCloseCallback;
        private Func<MatchType, IPromise<Nothing>> mShowLoadout;
        /// <summary>
        /// Guards against starting a second loadout request while one is still pending; it is
        /// cleared on both success and error.
        /// </summary>
        private bool mStartMatchClicked;
        /// <summary>
        /// Each task slot holds at most one scheduled task, because ScheduleUpdateTask disposes the
        /// old task before storing a new one.
        /// </summary>
        private DelayTask mMapUpdateTask;
        private DelayTask mPanelUpdateTask;
        private ILeaguePlayerSearchViewModel mSearchViewModel;
        private bool mTextChanged;
        private LeagueProgressionPanelLogic mCurrentLeagueTier;
        private IUIContext mUiContext;
        public ILogicPanel LeagueLauncherDialogPanel { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }
        public ILogicLabel SeasonDuration { get; private set; }
        public ILogicLabel SeasonName { get; private set; }
        public ILogicButton CancelButton { get; private set; }
        public ILogicGameObject Anchor_LeagueProgression { get; private set; }
        public ILogicGameObject LeagueInactiveGroup { get; private set; }
        public ILogicLabel InactiveLabel { get; private set; }
        public ILogicGameObject PlayLeagueButtonGroup { get; private set; }
        public ILogicButton PlayLeagueButton { get; private set; }

        public LeagueLauncherDialogPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/LeagueLauncherDialogPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Each wrapper is added both to LogicElementList and to the panel's Children, and each
            // is located by its full hierarchy path under the panel root.
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            LeagueLauncherDialogPanel =
                new LogicPanel(null, "/LeagueLauncherDialogPanel/LeagueLauncherDialogPanel");
            Panel = LeagueLauncherDialogPanel;

            IntroTween = new LogicTweener(LeagueLauncherDialogPanel, "/LeagueLauncherDialogPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            LeagueLauncherDialogPanel.Children.Add(IntroTween);

            OutroTween = new LogicTweener(LeagueLauncherDialogPanel, "/LeagueLauncherDialogPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            LeagueLauncherDialogPanel.Children.Add(OutroTween);

            SeasonDuration =
                new LogicLabel(LeagueLauncherDialogPanel,
                    "/LeagueLauncherDialogPanel/TitleGroup/SeasonDuration");
            LogicElementList.Add(SeasonDuration);
            LeagueLauncherDialogPanel.Children.Add(SeasonDuration);

            SeasonName =
                new LogicLabel(LeagueLauncherDialogPanel,
                    "/LeagueLauncherDialogPanel/TitleGroup/SeasonName");
            LogicElementList.Add(SeasonName);
            LeagueLauncherDialogPanel.Children.Add(SeasonName);

            CancelButton =
                new LogicButton(LeagueLauncherDialogPanel,
                    "/LeagueLauncherDialogPanel/TitleGroup/CancelButtonGroup/CancelButton");
            LogicElementList.Add(CancelButton);
            LeagueLauncherDialogPanel.Children.Add(CancelButton);

            Anchor_LeagueProgression =
                new LogicGameObject(LeagueLauncherDialogPanel,
                    "/LeagueLauncherDialogPanel/RandomGroup/StandingsGroup/ScaleParent/Anchor_LeagueProgression");
            LogicElementList.Add(Anchor_LeagueProgression);
            LeagueLauncherDialogPanel.Children.Add(Anchor_LeagueProgression);

            LeagueInactiveGroup =
                new LogicGameObject(LeagueLauncherDialogPanel,
                    "/LeagueLauncherDialogPanel/RandomGroup/PlayLeagueGroup/LeagueInactiveGroup");
            LogicElementList.Add(LeagueInactiveGroup);
            LeagueLauncherDialogPanel.Children.Add(LeagueInactiveGroup);

            InactiveLabel =
                new LogicLabel(LeagueLauncherDialogPanel,
                    "/LeagueLauncherDialogPanel/RandomGroup/PlayLeagueGroup/LeagueInactiveGroup/InactiveLabel");
            LogicElementList.Add(InactiveLabel);
            LeagueLauncherDialogPanel.Children.Add(InactiveLabel);

            PlayLeagueButtonGroup =
                new LogicGameObject(LeagueLauncherDialogPanel,
                    "/LeagueLauncherDialogPanel/RandomGroup/PlayLeagueGroup/PlayLeagueButtonGroup");
            LogicElementList.Add(PlayLeagueButtonGroup);
            LeagueLauncherDialogPanel.Children.Add(PlayLeagueButtonGroup);

            PlayLeagueButton =
                new LogicButton(LeagueLauncherDialogPanel,
                    "/LeagueLauncherDialogPanel/RandomGroup/PlayLeagueGroup/PlayLeagueButtonGroup/PlayLeagueButton");
            LogicElementList.Add(PlayLeagueButton);
            LeagueLauncherDialogPanel.Children.Add(PlayLeagueButton);

        }

        protected override void InitializeLogicClass()
        {
        }
        public void SetData(ILeagueViewModel leagueViewModel, Func<MatchType, IPromise<Nothing>> showLoadout,
            Action closeCallback, Action<IUserInterfaceBase, IAnchorWrapper> addPanel, IPlayerViewModel playerViewModel,
            Action<IUserInterfaceBase> removePanel, IUIContext uiContext)
        {
            // The context is stored first because the animation repository, the scheduling helpers
            // and the nested panel all depend on its update dispatcher.
            this.mUiContext = uiContext;
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mLeagueViewModel = leagueViewModel;
            // The close callback is also passed to the view model, which receives it for the
            // season transition it schedules.
            mLeagueViewModel.ScheduleSeasonTransition(closeCallback);
            mCloseCallback = closeCallback;
            this.mShowLoadout = showLoadout;

            // OnSeasonValidChanged uses mCurrentLeagueTier, so this handler relies on the nested
            // panel created further down in this method.
            mBindings.Bind(leagueViewModel.IsValidSeason, OnSeasonValidChanged);
            mBindings.Click(PlayLeagueButton, OnStartRankedMatchClicked);
            mBindings.Click(CancelButton, closeCallback);

            UpdateLeagueHeader();
            // Registers for per-frame Update even while the season is valid; in that case Update
            // returns without doing anything.
            uiContext.UpdateDispatcher.Register(this);


            mAnimations.BindBasicShowHideAnimation("Sound/UI/Show_Dialogue_0001", "Sound/UI/Hide_Dialogue_0000", IntroTween, OutroTween, this);


                // The nested progression panel is attached under Anchor_LeagueProgression through
                // the caller's addPanel delegate. It then receives the same add and remove
                // delegates, player model, visibility flag and context.
                mCurrentLeagueTier = new LeagueProgressionPanelLogic(null);

                addPanel(mCurrentLeagueTier, new DynamicAnchorWrapper(Anchor_LeagueProgression.ConnectorComponent.GameObject));
                mCurrentLeagueTier.SetData(addPanel, removePanel, playerViewModel, mIsVisible, mUiContext);



            // Bindings and animations are initialized last, after every handler and the nested
            // panel they use exist.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// Keeps the nested panel, the play button and the inactive group in step: exactly one of
        /// the play button and the inactive group is visible. It then reschedules the timed updates
        /// for the new state.
        /// </summary>
        private void OnSeasonValidChanged(bool valid)
        {
            Logger.Info("LeagueLauncherDialogPanelLogic.OnSeasonValidChanged(): {0}", valid);
            if (valid)
                mCurrentLeagueTier.Show();
            else
                mCurrentLeagueTier.Hide();

            PlayLeagueButton.Visible = valid;
            LeagueInactiveGroup.Visible = !valid;

            ScheduleUpdates();
        }

        /// <summary>
        /// In a valid season, this arms a header refresh for just after the season's end date. With
        /// no valid season but a known next season, it registers for Update so the countdown label
        /// runs. With neither, nothing is scheduled.
        /// </summary>
        private void ScheduleUpdates()
        {
            if (mLeagueViewModel.IsValidSeason.Value)
            {
                ScheduleUpdateTask(ref mPanelUpdateTask, mLeagueViewModel.CurrentSeason.EndDate, UpdateContent);
            }
            else
            {
                if (mLeagueViewModel.NextSeason != null)
                {
                    mUiContext.UpdateDispatcher.Register(this);
                }
            }
        }

        private void UpdateLeagueHeader()
        {
            // Without a valid season the header shows fixed English placeholder text rather than
            // localized keys.
            if (!mLeagueViewModel.IsValidSeason.Value)
            {
                SeasonName.Text = "New Season";
                SeasonDuration.Text = "Coming Soon";
            }
            else
            {
                SeasonName.Text = LocalizationManager.Instance.TranslateText(mLeagueViewModel.CurrentSeason.Name);
                // The season end date is passed as a format argument to the localized duration
                // text.
                SeasonDuration.Text = LocalizationManager.Instance.TranslateText("LeagueLauncherScreen_Header_SeasonDuration", mLeagueViewModel.CurrentSeason.EndDate);
            }
        }

        /// <summary>
        /// Runs once when the panel task fires. It clears both task slots and refreshes the header,
        /// and does not schedule a further task.
        /// </summary>
        private void UpdateContent()
        {
            DisposeUpdateTask(ref mPanelUpdateTask);
            DisposeUpdateTask(ref mMapUpdateTask);
            UpdateLeagueHeader();
        }
        
        private void ScheduleUpdateTask(ref DelayTask updateTask, DateTime executeAt, System.Action delayedTask)
        {
            DisposeUpdateTask(ref updateTask);
            // The delay is the seconds left until executeAt plus one second, so the task fires
            // just after the deadline. For example, an end date 90 s away gives a 91 s delay.
            var executeDeltaSeconds = (float)(executeAt - ATimeProvider.Current.UtcNow).TotalSeconds + 1;
            updateTask = new DelayTask(executeDeltaSeconds, delayedTask);
            mUiContext.UpdateDispatcher.Schedule(updateTask);
        }

        /// <summary>
        /// Nulls the slot after aborting and unscheduling, so calling this again on the same slot,
        /// or on an empty slot, returns immediately.
        /// </summary>
        private void DisposeUpdateTask(ref DelayTask updateTask)
        {
            if (updateTask == null)
                return;

            updateTask.Abort();
            mUiContext.UpdateDispatcher.Unschedule(updateTask);
            updateTask = null;
        }

        private void OnStartRankedMatchClicked()
        {
            // Ignores clicks while an earlier request is still awaiting its promise.
            if (mStartMatchClicked)
                return;
            mStartMatchClicked = true;

            mShowLoadout(MatchType.Ranked)
                .Then(p =>
                {
                    // On success the dialog is closed before the guard flag is reset.
                    mCloseCallback();
                    mStartMatchClicked = false;
                })
                .OnError(p =>
                {
                    mStartMatchClicked = false;
                    OnLoadoutError(p.Error.Message);
                });
        }

        private void OnLoadoutError(string errorLogMessage)
        {
            var message = LocalizationManager.Instance.TranslateText("OkDialogue_LoadoutCouldNotBeRetrievedMessage");
            // The user sees a localized generic message with an empty dismiss action, while the
            // raw error text goes only to the warning log.
            mUiContext.ErrorView.ShowErrorMessage(message, () => { });
            Logger.Warning("LeagueLauncherDialogPanelLogic.OnLoadoutError():  Error:\n{0}",
                errorLogMessage);
        }

        /// <summary>
        /// Tasks are removed from the dispatcher before bindings and the view model are disposed.
        /// The view model passed to SetData is disposed here, so this panel takes ownership of it.
        /// </summary>
        public override void Dispose()
        {
            DisposeUpdateTask(ref mMapUpdateTask);
            DisposeUpdateTask(ref mPanelUpdateTask);

            mBindings.Dispose();
            mLeagueViewModel.Dispose();
            mUiContext.UpdateDispatcher.Unregister(this);

            base.Dispose();
        }

        public override void Show()
        {
            // The flag is set before the base call, so observers of mIsVisible, such as the nested
            // panel, update together with this panel.
            mIsVisible.Value = true;
            base.Show();
        }

        public override void Hide()
        {
            mIsVisible.Value = false;
            base.Hide();
        }

        /// <summary>
        /// Acts only while no season is valid and a next season is known. For example, a start 125
        /// s away shows the label with the formatted countdown. Once less than one second remains,
        /// the label is hidden and the panel unregisters itself, so Update stops being called.
        /// </summary>
        public void Update(IDeltaTime delta)
        {
            if (!mLeagueViewModel.IsValidSeason.Value)
            {
                if (mLeagueViewModel.NextSeason != null)
                {
                    var nextSeason = mLeagueViewModel.NextSeason;
                    var countdown = nextSeason.StartDate - ATimeProvider.Current.UtcNow;
                    if (countdown.TotalSeconds >= 1)
                    {
                        InactiveLabel.Visible = true;
                        InactiveLabel.Text = LocalizationManager.Instance.TranslateText("LeagueLauncherScreen_Header_SeasonInactiveDuration", LocalizationManager.Instance.TranslateText(nextSeason.Name), Helper.FormatCountDown(countdown));
                    }
                    else
                    {
                        InactiveLabel.Visible = false;
                        mUiContext.UpdateDispatcher.Unregister(this);
                    }
                }
            }
        }
    }

}
