using System;
using System.Collections.Generic;
using AEtherCommons.Interfaces.Observable.Internal.SwitchAndPair;
using RENSAREN.Client.Assets.AssetSystem;
using AErena.Client.MyAssets.Units;
using AErena.Data;
using AErena.Data.Interfaces;
using AErena.Data.Timeline;
using AErena.Data.Timeline.Enums;
using AEtherCommons;
using AEtherCommons.Interfaces.Collections;
using AEtherCommons.Reflection;
using LANDMAN_GESTURE;
using RENSAREN.Client.Analytics;
using RENSAREN.Client.Application;
using RENSAREN.Client.Assets.AssetSystem.Constants;
using RENSAREN.Client.Audio.Controller;
using RENSAREN.Client.CardContainerLogic;
using RENSAREN.Client.Command;
using RENSAREN.Client.Dispatcher;
using RENSAREN.Client.Gesture;
using RENSAREN.Client.Input.Logic.Abstract;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Application;
using RENSAREN.Client.Interfaces.Assets;
using RENSAREN.Client.Interfaces.Assets.AssetSystem;
using RENSAREN.Client.Interfaces.Backgrounds;
using RENSAREN.Client.Interfaces.Command;
using RENSAREN.Client.Interfaces.Dispatcher;
using RENSAREN.Client.Interfaces.GameState.RoundBasedGame;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.Loading;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.MyYTripleA;
using RENSAREN.Client.Interfaces.Network;
using RENSAREN.Client.Interfaces.UserInformation;
using RENSAREN.Client.Interfaces.ViewFactory;
using RENSAREN.Client.MyAssets.Units;
using RENSAREN.Client.Network;
using RENSAREN.Client.Player;
using RENSAREN.Client.Properties;
using RENSAREN.Client.RoundBasedTutorial;
using RENSAREN.Client.Server.DataServer;
using RENSAREN.Client.Settings;
using RENSAREN.Client.UILogic.WrapperTypes;
using RENSAREN.Client.UserInformation.Cache;
using RENSAREN.Client.UserInformation.UserStateService;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Animations.Definition;
using RENSAREN.Client.UserInterface.Components;
using RENSAREN.Client.UserInterface.LoadingScenePanel;
using RENSAREN.Client.UserInterface.MetaUiBorderPanel;
using RENSAREN.Client.WebService;
using RENSAREN.Core.Commands.Command;
using RENSAREN.Core.StateMachine;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using UnityEngine;
using AErena.Data.Properties;
using AErena.Data.Interfaces.Timeline.ImpactRule;
using AEtherCommons.Data.Image;
using AEtherCommons.Interfaces.Observable;
using AEtherCommons.Logic.Observable;
using AEtherCommons.Logic.Observable.Internal.UpdateProviders.TimeBaseUpdateProviders;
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
using RENSAREN.UnityCommons.Components.Utilities;
using RENSAREN.Client.Constants;
using Dalvevio.Core.Messages.Handler;
using Dalvevio.Logging;
using RENSAREN.Client.Interfaces.WebService.MyWebRequest;
using RENSAREN.Core.Compability.Transformation;
using AErena.Data.Timeline.Playback;
using RENSAREN.Client.Interfaces.Client3d.Map;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using AEtherCommons.Data;
using Dalvevio.Unity.Audio.Controller;
using Dalvevio.Unity.Facebook.Core;
using RENSAREN.Client.Interfaces.MasterImage;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutBackgroundPanel;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.LoadoutBackgroundPanel
{
    /// <summary>
    /// Background panel for the loadout screen. It has only intro and outro tweeners for showing
    /// and hiding.
    /// </summary>
    public class LoadoutBackgroundPanelLogic : AParsedUserInterfaceBase, ILoadoutBackgroundPanel, IUserInterfaceBase, IValidProvider, IDisposable
    {
        private AnimationRepository mAnimations;

        public ILogicPanel LoadoutBackgroundPanel { get; private set; }

        public ILogicTweener IntroTween { get; private set; }

        public ILogicTweener OutroTween { get; private set; }

        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// The layout is loaded from this resource path in the given bundle. Animations are set up
        /// only in SetData.
        /// </summary>
        public LoadoutBackgroundPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/LoadoutBackgroundPanel", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Each tweener is registered in LogicElementList and as a child of the root panel; the
        /// root goes only into Panel.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            LoadoutBackgroundPanel = new LogicPanel(null, "/LoadoutBackgroundPanel/LoadoutBackgroundPanel");
            Panel = LoadoutBackgroundPanel;

            IntroTween = new LogicTweener(LoadoutBackgroundPanel, "/LoadoutBackgroundPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            LoadoutBackgroundPanel.Children.Add(IntroTween);

            OutroTween = new LogicTweener(LoadoutBackgroundPanel, "/LoadoutBackgroundPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            LoadoutBackgroundPanel.Children.Add(OutroTween);
        }

        protected override void InitializeLogicClass()
        {
        }

        /// <summary>
        /// The show and hide animation is bound to the intro and outro tweeners before the
        /// repositories are initialized. Each call builds a new animation repository and replaces
        /// the earlier one without disposing it.
        /// </summary>
        public void SetData(IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        public override void Dispose()
        {
            // mAnimations stays null if SetData was never called, so it is checked before
            // disposal.
            if (mAnimations != null) mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
