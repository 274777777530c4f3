/*
 * Builds the loading screen scene from two panels, the loading content panel and the meta UI
 * border panel, each attached to its own centred anchor created through the logic root. Calls from
 * the loading flow are forwarded to the content panel: SetData hands over instrumentation, step
 * count and UI context and then initialises the scene's bindings, while asset bundle progress and
 * localisation reloads pass straight through. Mission readiness is turned into the OnPlayerReady
 * event, and SetPlayers completes at once by calling its doors-closed callback. Dispose releases
 * the bindings before the base scene.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Settings;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.LoadingScenePanel;
using UnityEngine;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using Dalvevio.Unity.Facebook.Core;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoadingScene;
using RENSAREN.Client.Interfaces.UserInterface.LoadingScenePanel;
using RENSAREN.Client.Interfaces.UserInterface.MetaUiBorderPanel;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.MetaUiBorderPanel;

namespace RENSAREN.Client.UserInterface.LoadingScene
{
    public partial class LoadingSceneLogic : ABaseUserInterfaceScene, ILoadingScene, ILoadingScreen, IUserInterfaceScene, IDisposable
    {
        /// <summary>
        /// Set only by the constructor that takes an IUIContext, and passed on to the content panel
        /// in SetData.
        /// </summary>
        private readonly IUIContext mUiContext;
        /// <summary>
        /// Backing delegate for the OnPlayerReady event, null while no handler is subscribed.
        /// </summary>
        private EventHandler mOnPlayerReadyDelegate;

        public IAnchorWrapper Anchor_Content0 { get; private set; }

        public IAnchorWrapper Anchor_MetaUiBorder1 { get; private set; }

        public ILoadingScenePanel LoadingScenePanel { get; private set; }

        public IMetaUiBorderPanel MetaUiBorderPanel { get; private set; }

        /// <summary>
        /// Yields the content panel first and the border panel second; the iterator runs anew on
        /// each enumeration, so it always returns the current property values.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return LoadingScenePanel;
                yield return MetaUiBorderPanel;
            }
        }

        /// <summary>
        /// Anchors come in the same order as Panels: the content anchor first, then the border
        /// anchor.
        /// </summary>
        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return Anchor_Content0;
                yield return Anchor_MetaUiBorder1;
            }
        }

        /// <summary>
        /// Creates both panels with a null asset bundle argument and hands them to the main
        /// constructor.
        /// </summary>
        public LoadingSceneLogic(ILogicRoot logicRoot)
            : this(logicRoot, new LoadingScenePanelLogic(null), new MetaUiBorderPanelLogic(null))
        {
        }

        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Both panels go through the same steps: a centred anchor with zero offsets is created,
        /// the panel is attached to it, and its z position is reset to 0 while x and y are kept.
        /// The content panel is set up before the border panel.
        /// </summary>
        public LoadingSceneLogic(ILogicRoot logicRoot, ILoadingScenePanel loadingscenepanel, IMetaUiBorderPanel metauiborderpanel)
            : base(logicRoot)
        {
            Anchor_Content0 = logicRoot.CreateAnchor("Anchor_Content0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
            LoadingScenePanel = loadingscenepanel;
            logicRoot.AttachPanelToAnchor(LoadingScenePanel, Anchor_Content0);
            LoadingScenePanel.Position = new Vector3(LoadingScenePanel.Position.x, LoadingScenePanel.Position.y, 0f);

            Anchor_MetaUiBorder1 = logicRoot.CreateAnchor("Anchor_MetaUiBorder1", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
            MetaUiBorderPanel = metauiborderpanel;
            logicRoot.AttachPanelToAnchor(MetaUiBorderPanel, Anchor_MetaUiBorder1);
            MetaUiBorderPanel.Position = new Vector3(MetaUiBorderPanel.Position.x, MetaUiBorderPanel.Position.y, 0f);

            InitializeLogic();
        }

        public LoadingSceneLogic(ILogicRoot logicRoot, IUIContext uiContext)
            : this(logicRoot)
        {
            // This runs after the chained constructors finish, so InitializeLogic has already run
            // by the time mUiContext is assigned.
            mUiContext = uiContext;
        }

        public override void Dispose()
        {
            // The bindings are disposed before the base scene is torn down.
            mBindings.Dispose();
            base.Dispose();
        }

        private void InitializeLogic()
        {
        }

        public void SetData(IInstrumentation instrumentation, int numberOfSteps, bool hasAssetBundleStep, bool isInitialLoadingScreen)
        {
            // The panel is given its data first, and only then are the scene's bindings
            // initialised.
            LoadingScenePanel.SetData(instrumentation, numberOfSteps, hasAssetBundleStep, isInitialLoadingScreen, mUiContext);
            mBindings.Initialize();
        }

        public void PushAssetBundleLoadingProgress(ILoadingProgress loadingProgress)
        {
            LoadingScenePanel.PushAssetBundleLoadingProgress(loadingProgress);
        }

        /// <summary>
        /// As in the combat loading scene, the mission being ready is what makes the player ready.
        /// </summary>
        public void OnMissionReady()
        {
            // With no subscribers this does nothing; otherwise each handler receives this scene as
            // sender and empty event args.
            if (mOnPlayerReadyDelegate != null)
                mOnPlayerReadyDelegate(this, EventArgs.Empty);
        }

        /// <summary>
        /// This scene shows no players and has no loading doors, so the doors count as closed at
        /// once and the caller goes on.
        /// </summary>
        public void SetPlayers(IClientPlayerInfo me, IClientPlayerInfo opponent, IClientMasterImageViewModel clientMasterImageViewModel, Action onLoadingDoorsClosed, ISeasonScoreService scoreService)
        {
            // A null callback is skipped, and the method returns without further work.
            if (onLoadingDoorsClosed != null)
                onLoadingDoorsClosed();
        }

        /// <summary>
        /// Handlers are stored in the delegate field and raised by OnMissionReady.
        /// </summary>
        public event EventHandler OnPlayerReady
        {
            add { mOnPlayerReadyDelegate += value; }
            remove { mOnPlayerReadyDelegate -= value; }
        }

        public void OnLocalizationLoaded()
        {
            LoadingScenePanel.OnLocalizationLoaded();
        }
    }
}
