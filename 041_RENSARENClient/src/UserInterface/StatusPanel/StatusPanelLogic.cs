/*
 * Drives the matchmaking status panel. It first wraps five child widgets of the panel prefab as
 * logic elements. Once SetData supplies a matchmaking view model and UI context, it binds the
 * panel's visibility to the current search. It also passes OnCurrentSearchChanged to
 * BindHierarchicalNotNull, which calls it with a search, a binding repository and an animation
 * repository. That callback switches between the searching and match-found displays, keeps the
 * countdown label current, plays warning sounds and changes the status text in timed steps.
 * Dispose relies on the animation repository that SetData creates.
 */
using System;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.StatusPanel;
using RENSAREN.Client.Interfaces.UserInterface.StatusSubPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using UnityEngine;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

namespace RENSAREN.Client.UserInterface.StatusPanel
{
    public class StatusPanelLogic : AParsedUserInterfaceBase, IStatusPanel
    {
        /// <summary>
        /// Passed to Trigger.EachFullNumberSmaller in OnCurrentSearchChanged to choose when the
        /// countdown warning ping plays.
        /// </summary>
        private const int WARNING_TIME = 10;
        private RENSAREN.Client.UserInterface.Animations.AnimationRepository mAnimations;
        private Color mBackgroundColor;
        private IUIContext mUiContext;

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel StatusPanel
          { get; private set; }

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicCheckbox Button
          { get; private set; }

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite Background
          { get; private set; }

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicGameObject
          SearchingGroup { get; private set; }

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel Time { get; private set; }

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel Text { get; private set; }

        /// <summary>
        /// Holds the panel-level bindings made in SetData, which initializes them last; Dispose
        /// releases them.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        public StatusPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/StatusPanel", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Each element is built under StatusPanel from its path in the prefab hierarchy. It is
        /// registered twice, in LogicElementList and in StatusPanel.Children, so a new element
        /// should follow the same pattern.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            // The root panel has no parent and is also assigned to the base class's Panel.
            StatusPanel = new LogicPanel(null, "/StatusPanel/StatusPanel");
            Panel = StatusPanel;
            Button = new LogicCheckbox(StatusPanel, "/StatusPanel/ButtonGroup/ScaleGroup/Button");
            LogicElementList.Add(Button);
            StatusPanel.Children.Add(Button);
            Background = new LogicSprite(StatusPanel, "/StatusPanel/ButtonGroup/ScaleGroup/Button/Background");
            LogicElementList.Add(Background);
            StatusPanel.Children.Add(Background);
            SearchingGroup = new LogicGameObject(StatusPanel, "/StatusPanel/ButtonGroup/ScaleGroup/SearchingGroup");
            LogicElementList.Add(SearchingGroup);
            StatusPanel.Children.Add(SearchingGroup);
            Time = new LogicLabel(StatusPanel, "/StatusPanel/ButtonGroup/ScaleGroup/Time");
            LogicElementList.Add(Time);
            StatusPanel.Children.Add(Time);
            Text = new LogicLabel(StatusPanel, "/StatusPanel/Text");
            LogicElementList.Add(Text);
            StatusPanel.Children.Add(Text);
        }

        /// <summary>
        /// Releases the animations and bindings before the base class tears down the panel.
        /// </summary>
        public override void Dispose()
        {
            mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
            mBackgroundColor = new Color(0.2509804f, 0.2509804f, 0.2509804f);
        }

        public void SetData(
          IMatchMakingViewModel matchMakingViewModel,
          IUIContext uiContext)
        {
            mUiContext = uiContext;
            // Animations run on the UI context's update dispatcher; the repository exists only
            // after this call.
            mAnimations = new RENSAREN.Client.UserInterface.Animations.AnimationRepository(uiContext.UpdateDispatcher);
            // The panel is shown only while a search exists and is not a scripted (tutorial)
            // search; a null search hides it.
            mBindings.Bind(matchMakingViewModel.CurrentSearch,
                RENSAREN.Client.UserInterface.Utilities.Panel.Visible(this),
                currentSearch => currentSearch != null
                && currentSearch.MatchType != MatchType.Scripted);

            BindingRepositoryExtensions.BindHierarchicalNotNull(
                mBindings, 
                matchMakingViewModel.CurrentSearch, 
                OnCurrentSearchChanged, 
                uiContext.UpdateDispatcher);


            // Bindings and animations are initialized only after every binding above has been
            // registered.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        void OnCurrentSearchChanged(
            IMatchmakingSearchViewModel match, 
            BindingRepository bindings,
            RENSAREN.Client.UserInterface.Animations.AnimationRepository animations)
        {
            var friendColor = mUiContext.Config.FriendColor.ToUnity();
            var foeColor = mUiContext.Config.FoeColor.ToUnity();
            
            // The two MatchFound bindings are mirror images: while searching, SearchingGroup is
            // shown and Time is hidden; once a match is found, the reverse holds.
            bindings.Bind(match.MatchFound, v => SearchingGroup.Visible = !v);
            bindings.Bind(match.MatchFound, v => Time.Visible = v);
            // The TimeLeft value is passed as the single format argument of the localized
            // countdown text.
            bindings.Bind(match.TimeLeft, v => Time.Text = LocalizationManager.Instance.TranslateText(@"MatchmakingStatusWindow_TimeTillMatchStart", new object[] { v }));

            // The first sound is triggered through EachFullNumberSmaller(WARNING_TIME) as TimeLeft
            // changes; the second fires when TimeLeft becomes null.
            animations.PlaySoundIf(match.TimeLeft, Utilities.Trigger.EachFullNumberSmaller(WARNING_TIME), @"Sound/UI/UI_TurnTimerAlarmPing_0000");
            animations.PlaySoundIf(match.TimeLeft, Utilities.Trigger.IsNull, @"Sound/UI/UI_TurnTimerAlarmEnd_0000");

            // Starts as a no-op so the sequence below can always call it, whatever the match type.
            System.Action OpponentFoundSound = () =>
            {};

            // The commentator stays silent for scripted (tutorial) searches.
            if (match.MatchType != MatchType.Scripted)
                OpponentFoundSound = () => MetaCommentatorFactory.Instance.Speak(@"Sound/Commentator/Commentator_Matchfound_0000");

            // When MatchFound is true, now or on a later change, this plays the commentator line
            // if one was set. It then shows the opponent-found text and, after a one-second wait,
            // replaces it with the match-starts text.
            animations
                .TriggerImmediateAndOn(match.MatchFound, b => b)
                .Do(OpponentFoundSound)
                .Do(() => Text.Text = LocalizationManager.Instance.TranslateText(@"MatchmakingStatusWindow_OpponentFound", new object[0]))
                .Wait(1.0f)
                .Do(() => Text.Text = LocalizationManager.Instance.TranslateText(@"MatchmakingStatusWindow_MatchStartsIn", new object[0]));

            // When MatchFound is false, now or later, the text returns to the looking-for-opponent
            // message.
            animations
                .TriggerImmediateAndOn(match.MatchFound, b => !b)
                .Do(() => Text.Text = LocalizationManager.Instance.TranslateText(@"MatchmakingStatusWindow_LookingForOpponent", new object[0]));
        }
    }
}
