using System;
using System.Collections.Generic;
using AEtherCommons.Logic.Observable;
using AErena.Data.Timeline;
using AEtherCommons.Interfaces.Collections;
using RENSAREN.Client.Audio.Controller;
using RENSAREN.Client.Interfaces.MyYTripleA;
using AErena.Data;
using AErena.Data.Interfaces;
using RENSAREN.Client.Interfaces.Application;
using AErena.Data.Timeline.Enums;
using RENSAREN.Client.Interfaces.Dispatcher;
using AErena.Data.Properties;
using RENSAREN.Client.MyAssets.Units;
using AEtherCommons.Reflection;
using RENSAREN.Client.UserInformation.Cache;
using AErena.Data.Timeline.Handler;
using AErena.Data.Interfaces.Observable;
using RENSAREN.Client.Mission;
using RENSAREN.Client.CameraControl;
using RENSAREN.Client.DataRequests;
using RENSAREN.Client.DataWorker.Remote;
using AEtherCommons.Interfaces.Observable.Internal.JoinAndObserve;
using AEtherCommons.Unity;
using AEtherCommons.Unity.Interfaces.Observable;
using AEtherCommons.Unity.Logic.Observable;
using RENSAREN.Client.Assets.AssetSystem;
using AErena.Client.MyAssets.Units;
using AErena.Data.Ai;
using AErena.Data.Ai.ActionRoutine;
using AErena.Data.Ai.ActionSelector;
using AErena.Data.Properties.Localization;
using AErena.Data.Timeline.Actions;
using AErena.Data.Timeline.Data;
using RENSAREN.Client.Analytics;
using RENSAREN.Client.Assets.AssetSystem.Constants;
using RENSAREN.Client.CardContainerLogic;
using RENSAREN.Client.Command;
using RENSAREN.Client.Gesture;
using RENSAREN.Client.Input.Logic.Abstract;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Assets;
using RENSAREN.Client.Interfaces.Assets.AssetSystem;
using RENSAREN.Client.Interfaces.Backgrounds;
using RENSAREN.Client.Interfaces.Command;
using RENSAREN.Client.Interfaces.GameState.RoundBasedGame;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.Loading;
using RENSAREN.Client.Interfaces.MetaUiScreen;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.Network;
using RENSAREN.Client.Interfaces.UserInformation;
using RENSAREN.Client.Interfaces.ViewFactory;
using RENSAREN.Client.Network;
using RENSAREN.Client.Player;
using RENSAREN.Client.RoundBasedTutorial;
using RENSAREN.Client.Server.DataServer;
using RENSAREN.Client.Settings;
using RENSAREN.Client.UILogic.WrapperTypes;
using RENSAREN.Client.UserInformation.UserStateService;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Animations.Definition;
using RENSAREN.Client.UserInterface.Components;
using RENSAREN.Client.UserInterface.Components.Interfaces;
using RENSAREN.Client.UserInterface.LoadingScenePanel;
using RENSAREN.Client.UserInterface.MetaUiBorderPanel;
using RENSAREN.Client.UserInterface.PackOpening;
using RENSAREN.Client.WebService;
using RENSAREN.Core.Commands.Command;
using RENSAREN.Core.StateMachine;
using RENSAREN.Client.Cast;
using RENSAREN.Client.UserInterface.Interfaces;
using RENSAREN.Client.Interfaces.Mission;
using AEtherCommons.Data.Image;
using AEtherCommons.Interfaces.Observable;
using AEtherCommons.Logic.Observable.Internal.UpdateProviders.TimeBaseUpdateProviders;
using AErena.Data.Timeline.Playback;
using RENSAREN.Client.Assets.MyAsset;
using RENSAREN.Client.Card;
using RENSAREN.Client.GameView3d;
using RENSAREN.Client.Interfaces.Assets.AssetLoader;
using RENSAREN.Client.Interfaces.Client3d;
using RENSAREN.Client.Interfaces.Enums;
using RENSAREN.Client.Interfaces.GameState;
using RENSAREN.Client.Interfaces.Hover;
using RENSAREN.Client.Interfaces.UserInterface.BattlePanel;
using RENSAREN.Client.IPerformanceTrace;
using RENSAREN.Client.Trace;
using RENSAREN.Client.UnitCommands;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using RENSAREN.Client.Constants;
using Dalvevio.Core.Messages.Handler;
using Dalvevio.Logging;
using RENSAREN.Client.Interfaces.WebService.MyWebRequest;
using RENSAREN.Core.Compability.Transformation;
using RENSAREN.Client.Interfaces.Client3d.Map;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using Dalvevio.Unity.Audio.Controller;
using Dalvevio.Unity.Facebook.Core;
using RENSAREN.Client.Interfaces.Http;
using RENSAREN.Client.Interfaces.Instrumentations.SharedInstrumentations;
using RENSAREN.Client.Interfaces.MasterImage;
using RENSAREN.Client.Interfaces.UserInformation.Cache;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutBackButtonPanel;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LoadoutBackButtonPanel
{
    /// <summary>
    /// Back-button panel for the loadout screen. It holds a button and intro and outro tweeners,
    /// all located by their path in the panel asset.
    /// </summary>
    public class LoadoutBackButtonPanelLogic : AParsedUserInterfaceBase, ILoadoutBackButtonPanel, IUserInterfaceBase, IValidProvider, IDisposable
    {
        private AnimationRepository mAnimations;

        public ILogicPanel LoadoutBackButtonPanel { get; private set; }

        public ILogicButton Button { get; private set; }

        public ILogicTweener IntroTween { get; private set; }

        public ILogicTweener OutroTween { get; private set; }

        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// The panel layout is loaded from the given asset bundle under this resource path. The
        /// logic elements are created right away, but animations and bindings wait until SetData.
        /// </summary>
        public LoadoutBackButtonPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/LoadoutBackButtonPanel", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Every element is registered twice: in LogicElementList and as a child of the root panel.
        /// The root panel itself goes only into Panel and is not in the list.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            LoadoutBackButtonPanel = new LogicPanel(null, "/LoadoutBackButtonPanel/LoadoutBackButtonPanel");
            Panel = LoadoutBackButtonPanel;

            // Element paths must match the hierarchy in the panel asset; the button is nested
            // under ButtonGroup.
            Button = new LogicButton(LoadoutBackButtonPanel, "/LoadoutBackButtonPanel/ButtonGroup/Button");
            LogicElementList.Add(Button);
            LoadoutBackButtonPanel.Children.Add(Button);

            IntroTween = new LogicTweener(LoadoutBackButtonPanel, "/LoadoutBackButtonPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            LoadoutBackButtonPanel.Children.Add(IntroTween);

            OutroTween = new LogicTweener(LoadoutBackButtonPanel, "/LoadoutBackButtonPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            LoadoutBackButtonPanel.Children.Add(OutroTween);
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(IUIContext uiContext)
        {
            GeneralBindings(uiContext);
        }

        /// <summary>
        /// Shared by both SetData overloads. The show and hide animation is bound to the intro and
        /// outro tweeners before either repository is initialized, and the bindings are initialized
        /// before the animations.
        /// </summary>
        private void GeneralBindings(IUIContext uiContext)
        {
            // A new repository is created on each call, so calling SetData again replaces the
            // earlier repository without disposing it.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// The click binding is registered before GeneralBindings initializes the binding
        /// repository, so it is active from the start. The single-argument overload registers no
        /// click handler.
        /// </summary>
        public void SetData(Action clickAction, IUIContext uiContext)
        {
            mBindings.Click(Button, clickAction);
            GeneralBindings(uiContext);
        }

        public override void Dispose()
        {
            // mAnimations stays null until SetData has been called, hence the check.
            if (mAnimations != null) mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
