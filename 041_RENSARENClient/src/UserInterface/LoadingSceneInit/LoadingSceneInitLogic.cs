/*
 * Builds the loading-scene UI from two panels, each attached to its own centred anchor on the
 * logic root, and exposes them through the Panels and Anchors sequences the base scene works with.
 * All constructors end in the three-argument one, which creates the anchors and attaches the
 * panels; the UI-context overload runs that chain first and only then stores the context. SetData,
 * PushAssetBundleLoadingProgress and OnLocalizationLoaded pass their work on to the loading panel,
 * and SetData also hands it the stored context.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoadingSceneInit;
using RENSAREN.Client.Interfaces.UserInterface.LoadingSceneInitPanel;
using RENSAREN.Client.Interfaces.UserInterface.MetaUiBorderInitPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.LoadingSceneInitPanel;
using RENSAREN.Client.UserInterface.MetaUiBorderInitPanel;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LoadingSceneInit
{
    public class LoadingSceneInitLogic : ABaseUserInterfaceScene,
        ILoadingSceneInit
    {
        public IAnchorWrapper Anchor_Content0 { get; private set; }

        public IAnchorWrapper Anchor_MetaUiBorder1 { get; private set; }

        public ILoadingSceneInitPanel LoadingSceneInitPanel { get; private set; }

        public IMetaUiBorderInitPanel MetaUiBorderInitPanel { get; private set; }

        /// <summary>
        /// Yields the loading panel before the border panel, the same order in which Anchors yields
        /// their anchors, so the two sequences line up index by index.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return LoadingSceneInitPanel;
                yield return MetaUiBorderInitPanel;
            }
        }

        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return Anchor_Content0;
                yield return Anchor_MetaUiBorder1;
            }
        }

        /// <summary>
        /// Creates both panels here with a null asset bundle argument, then takes the full
        /// constructor path to attach them.
        /// </summary>
        public LoadingSceneInitLogic(ILogicRoot logicRoot)
            : this(logicRoot, new LoadingSceneInitPanelLogic(null), new MetaUiBorderInitPanelLogic(null))
        {
        }

        private readonly BindingRepository mBindings = new BindingRepository();

        public LoadingSceneInitLogic(ILogicRoot logicRoot, ILoadingSceneInitPanel loadingsceneinitpanel, IMetaUiBorderInitPanel metauiborderinitpanel)
            : base(logicRoot)
        {        
            // The anchor is centred and both vector arguments are zero; it must exist before the
            // panel can be attached to it below.
            Anchor_Content0 = logicRoot.CreateAnchor("Anchor_Content0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f));
            LoadingSceneInitPanel = loadingsceneinitpanel;
            logicRoot.AttachPanelToAnchor(LoadingSceneInitPanel, Anchor_Content0);
            // Keeps the x and y the panel has after attachment and only sets z to 0, so a position
            // of (12, -4, 7) becomes (12, -4, 0).
            LoadingSceneInitPanel.Position = new Vector3(LoadingSceneInitPanel.Position.x, LoadingSceneInitPanel.Position.y, 0f);

            Anchor_MetaUiBorder1 = logicRoot.CreateAnchor("Anchor_MetaUiBorder1", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f));
            MetaUiBorderInitPanel = metauiborderinitpanel;
            logicRoot.AttachPanelToAnchor(MetaUiBorderInitPanel, Anchor_MetaUiBorder1);
            MetaUiBorderInitPanel.Position = new Vector3(MetaUiBorderInitPanel.Position.x, MetaUiBorderInitPanel.Position.y, 0f);
            InitializeLogic();
        }

        /// <summary>
        /// Because this chains through the one-argument constructor, the panels are built and
        /// attached before mUiContext is set; with the other constructors mUiContext stays null and
        /// SetData passes null on to the loading panel.
        /// </summary>
        public LoadingSceneInitLogic(ILogicRoot logicRoot,  IUIContext uiContext)
            : this(logicRoot)
        {
            mUiContext = uiContext;
        }

        public override void Dispose()
        {
            mBindings.Dispose();

            base.Dispose();
        }

        private void InitializeLogic()
        {
        }

        private readonly IUIContext mUiContext;

        /// <summary>
        /// Passes all four values plus the stored UI context to the loading panel, and only
        /// afterwards initializes the binding repository.
        /// </summary>
        public void SetData(IInstrumentation instrumentation, int numberOfSteps, bool hasAssetBundleStep, bool isInitialLoadingScreen)
        {
            LoadingSceneInitPanel.SetData(instrumentation, numberOfSteps, hasAssetBundleStep, isInitialLoadingScreen, mUiContext);
            mBindings.Initialize();
        }

        public void PushAssetBundleLoadingProgress(ILoadingProgress loadingProgress)
        {
            LoadingSceneInitPanel.PushAssetBundleLoadingProgress(loadingProgress);
        }

        public void OnMissionReady()
        {
        }

        private EventHandler mOnPlayerReadyDelegate;

        public event EventHandler OnPlayerReady
        {
            // Explicit accessors combine and remove handlers on the private mOnPlayerReadyDelegate
            // field instead of relying on a field-like event.
            add { mOnPlayerReadyDelegate += value; }
            remove { mOnPlayerReadyDelegate -= value; }
        }

        public void SetPlayers(IClientPlayerInfo me, IClientPlayerInfo opponent, IClientMasterImageViewModel clientMasterImageViewModel, Action onLoadingDoorsClosed, ISeasonScoreService scoreService)
        {
        }

        public void OnLocalizationLoaded()
        {
            LoadingSceneInitPanel.OnLocalizationLoaded();
        }
    }
}
