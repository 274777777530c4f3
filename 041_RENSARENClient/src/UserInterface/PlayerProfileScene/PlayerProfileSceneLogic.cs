/*
 * Builds the player profile screen from seven panels, each attached to an anchor placed on the
 * screen, and links those panels to the profile, player and account view models. Construction runs
 * in a chain. The one-argument constructor makes default panel logics and passes them to the
 * eight-argument constructor, which creates the anchors and attaches the panels. The
 * three-argument constructor then stores the destroy callback and UI context and gives the scroll
 * panel the scroll bar and the shared selection. SetData reads that context, so it needs the
 * three-argument constructor to have run first; Dispose later releases what SetData created.
 */
namespace RENSAREN.Client.UserInterface.PlayerProfileScene
{
    using System;
    using System.Collections.Generic;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.Interfaces.Wrapper;
    using Dalvevio.Unity.NGUI.DataBinding;
    using RENSAREN.Client.Interfaces.UserInterface;
    using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPlayerProfilePanel;
    using RENSAREN.Client.Interfaces.UserInterface.CloseButtonPanel;
    using RENSAREN.Client.Interfaces.UserInterface.NavigationTitlePanel;
    using RENSAREN.Client.Interfaces.UserInterface.PlayerProfileBackgroundDraggerPanel;
    using RENSAREN.Client.Interfaces.UserInterface.PlayerProfilePanel;
    using RENSAREN.Client.Interfaces.UserInterface.PlayerProfileScene;
    using RENSAREN.Client.Interfaces.UserInterface.ScrollListScrollBarPanel;
    using RENSAREN.Client.Interfaces.UserInterface.ScrollPlayerProfilePanel;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
    using RENSAREN.Client.UserInterface.BlackScreenPlayerProfilePanel;
    using RENSAREN.Client.UserInterface.CloseButtonPanel;
    using RENSAREN.Client.UserInterface.NavigationTitlePanel;
    using RENSAREN.Client.UserInterface.PlayerProfileBackgroundDraggerPanel;
    using RENSAREN.Client.UserInterface.PlayerProfilePanel;
    using RENSAREN.Client.UserInterface.ScrollListScrollBarPanel;
    using RENSAREN.Client.UserInterface.ScrollPlayerProfilePanel;
    using RENSAREN.Core.Compability.Logging;
    using UnityEngine;
using RENSAREN.Client.UserInterface.Observables;

    public class PlayerProfileSceneLogic : ABaseUserInterfaceScene, IPlayerProfileScene
    {
        /// <summary>
        /// Depth the scroll list's content panels start from; SetData hands it to the scroll panel.
        /// </summary>
        private const int CONTENT_BASE_DEPTH = 325;
        /// <summary>
        /// Called with this scene as the last step of Dispose; skipped when null, as it is unless
        /// the three-argument constructor ran.
        /// </summary>
        private readonly Action<IPlayerProfileScene> mOnDestroy;
        /// <summary>
        /// Assigned only by the three-argument constructor; SetData dereferences it for the input
        /// history entry.
        /// </summary>
        private readonly IUIContext mUiContext;
        /// <summary>
        /// Initialized as the last step of SetData and disposed in Dispose.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// One instance goes to the scroll panel in the constructor and to the profile panel in
        /// SetData, so both panels hold the same selected-content variable.
        /// </summary>
        private readonly IObservableVariable<IContentViewModel> mSelectedContent = new ObservableContentViewModel();
        /// <summary>
        /// The scene disposes this view model in Dispose, so callers must not dispose it
        /// themselves.
        /// </summary>
        private IPlayerProfileViewModel mPlayerProfileViewModel;
        private int mBasePanelDepth;
        /// <summary>
        /// Created in SetData; Dispose disposes it and sets it to null, so a second Dispose skips
        /// it.
        /// </summary>
        private IUserHistoryEntry mUserInputAction;
        public IAnchorWrapper Anchor_Background0 { get; private set; }
        public IAnchorWrapper Anchor_NavigationRight1 { get; private set; }
        public IAnchorWrapper Anchor_NavigationTitle2 { get; private set; }
        public IAnchorWrapper Anchor_PlayerProfile3 { get; private set; }
        public IAnchorWrapper Anchor_ScrollPlayerProfile4 { get; private set; }
        public IAnchorWrapper Anchor_ScrollPlayerProfileScrollBar5 { get; private set; }
        public IBlackScreenPlayerProfilePanel BlackScreenPlayerProfilePanel { get; private set; }
        public ICloseButtonPanel CloseButtonPanel { get; private set; }
        public INavigationTitlePanel NavigationTitlePanel { get; private set; }
        public IPlayerProfilePanel PlayerProfilePanel { get; private set; }
        public IPlayerProfileBackgroundDraggerPanel PlayerProfileBackgroundDraggerPanel { get; private set; }
        public IScrollPlayerProfilePanel ScrollPlayerProfilePanel { get; private set; }
        public IScrollListScrollBarPanel ScrollListScrollBarPanel { get; private set; }

        /// <summary>
        /// Seven panels but only six anchors: PlayerProfilePanel and
        /// PlayerProfileBackgroundDraggerPanel share Anchor_PlayerProfile3.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return this.BlackScreenPlayerProfilePanel;
                yield return this.CloseButtonPanel;
                yield return this.NavigationTitlePanel;
                yield return this.PlayerProfilePanel;
                yield return this.PlayerProfileBackgroundDraggerPanel;
                yield return this.ScrollPlayerProfilePanel;
                yield return this.ScrollListScrollBarPanel;
            }
        }

        /// <summary>
        /// The numeric suffix of each anchor name matches its position in this sequence, starting
        /// at 0.
        /// </summary>
        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return this.Anchor_Background0;
                yield return this.Anchor_NavigationRight1;
                yield return this.Anchor_NavigationTitle2;
                yield return this.Anchor_PlayerProfile3;
                yield return this.Anchor_ScrollPlayerProfile4;
                yield return this.Anchor_ScrollPlayerProfileScrollBar5;
            }
        }

        /// <summary>
        /// Each default panel logic is built with null, and the eight-argument constructor then
        /// places it.
        /// </summary>
        public PlayerProfileSceneLogic(ILogicRoot logicRoot)
            : this(logicRoot, new BlackScreenPlayerProfilePanelLogic(null), new CloseButtonPanelLogic(null), new NavigationTitlePanelLogic(null), new PlayerProfilePanelLogic(null), new PlayerProfileBackgroundDraggerPanelLogic(null), new ScrollPlayerProfilePanelLogic(null), new ScrollListScrollBarPanelLogic(null))
        {
        }

        /// <summary>
        /// For each anchor, the anchor is created, its panels are attached, and each panel keeps
        /// its x and y while its z is set to 0.
        /// </summary>
        public PlayerProfileSceneLogic(
            ILogicRoot logicRoot,
            IBlackScreenPlayerProfilePanel blackscreenplayerprofilepanel,
            ICloseButtonPanel closebuttonpanel,
            INavigationTitlePanel navigationtitlepanel,
            IPlayerProfilePanel playerprofilepanel,
            IPlayerProfileBackgroundDraggerPanel playerprofilebackgrounddraggerpanel,
            IScrollPlayerProfilePanel scrollplayerprofilepanel,
            IScrollListScrollBarPanel scrolllistscrollbarpanel
            )
            : base(logicRoot)
        {

            // The only centre-side anchor; both vectors are zero.
            this.Anchor_Background0 = logicRoot.CreateAnchor("Anchor_Background0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0);

            this.BlackScreenPlayerProfilePanel = blackscreenplayerprofilepanel;
            logicRoot.AttachPanelToAnchor(this.BlackScreenPlayerProfilePanel, this.Anchor_Background0);
            this.BlackScreenPlayerProfilePanel.Position = new Vector3(this.BlackScreenPlayerProfilePanel.Position.x, this.BlackScreenPlayerProfilePanel.Position.y, 0f);

            // Same side and first vector as Anchor_NavigationTitle2; only the second vector
            // differs, at (432, 8).
            this.Anchor_NavigationRight1 = logicRoot.CreateAnchor("Anchor_NavigationRight1", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(432f, 8f), null, 0);

            this.CloseButtonPanel = closebuttonpanel;
            logicRoot.AttachPanelToAnchor(this.CloseButtonPanel, this.Anchor_NavigationRight1);
            this.CloseButtonPanel.Position = new Vector3(this.CloseButtonPanel.Position.x, this.CloseButtonPanel.Position.y, 0f);

            this.Anchor_NavigationTitle2 = logicRoot.CreateAnchor("Anchor_NavigationTitle2", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0);

            this.NavigationTitlePanel = navigationtitlepanel;
            logicRoot.AttachPanelToAnchor(this.NavigationTitlePanel, this.Anchor_NavigationTitle2);
            this.NavigationTitlePanel.Position = new Vector3(this.NavigationTitlePanel.Position.x, this.NavigationTitlePanel.Position.y, 0f);

            // Second vector (0, -104); two panels attach here.
            this.Anchor_PlayerProfile3 = logicRoot.CreateAnchor("Anchor_PlayerProfile3", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(0f, -104f), null, 0);

            this.PlayerProfilePanel = playerprofilepanel;
            logicRoot.AttachPanelToAnchor(this.PlayerProfilePanel, this.Anchor_PlayerProfile3);
            this.PlayerProfilePanel.Position = new Vector3(this.PlayerProfilePanel.Position.x, this.PlayerProfilePanel.Position.y, 0f);

            // Attached to the profile panel's anchor rather than to an anchor of its own.
            this.PlayerProfileBackgroundDraggerPanel = playerprofilebackgrounddraggerpanel;
            logicRoot.AttachPanelToAnchor(this.PlayerProfileBackgroundDraggerPanel, this.Anchor_PlayerProfile3);
            this.PlayerProfileBackgroundDraggerPanel.Position = new Vector3(this.PlayerProfileBackgroundDraggerPanel.Position.x, this.PlayerProfileBackgroundDraggerPanel.Position.y, 0f);

            // Shares the -104 second-vector y with Anchor_PlayerProfile3 but is shifted to -128 on
            // x.
            this.Anchor_ScrollPlayerProfile4 = logicRoot.CreateAnchor("Anchor_ScrollPlayerProfile4", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(-128f, -104f), null, 0);

            this.ScrollPlayerProfilePanel = scrollplayerprofilepanel;
            logicRoot.AttachPanelToAnchor(this.ScrollPlayerProfilePanel, this.Anchor_ScrollPlayerProfile4);
            this.ScrollPlayerProfilePanel.Position = new Vector3(this.ScrollPlayerProfilePanel.Position.x, this.ScrollPlayerProfilePanel.Position.y, 0f);

            // Second vector (492, -180), the only anchor with a different y from the profile row.
            this.Anchor_ScrollPlayerProfileScrollBar5 = logicRoot.CreateAnchor("Anchor_ScrollPlayerProfileScrollBar5", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(492f, -180f), null, 0);

            this.ScrollListScrollBarPanel = scrolllistscrollbarpanel;
            logicRoot.AttachPanelToAnchor(this.ScrollListScrollBarPanel, this.Anchor_ScrollPlayerProfileScrollBar5);
            this.ScrollListScrollBarPanel.Position = new Vector3(this.ScrollListScrollBarPanel.Position.x, this.ScrollListScrollBarPanel.Position.y, 0f);

            InitializeLogic();
        }

        /// <summary>
        /// Chaining to the one-argument constructor means this path always uses the default panel
        /// logics.
        /// </summary>
        public PlayerProfileSceneLogic(ILogicRoot logicRoot, Action<IPlayerProfileScene> onDestroy, IUIContext uiContext)
            : this(logicRoot)
        {
            this.mOnDestroy = onDestroy;
            this.mUiContext = uiContext;

            // First of the scroll panel's two SetData overloads; the second one, with the profile
            // and depth, is called later from SetData.
            ScrollPlayerProfilePanel.SetData(ScrollListScrollBarPanel.ScrollBar, mSelectedContent, uiContext);
        }

        /// <summary>
        /// Fills the profile and the scroll list. The close button and the back input both run
        /// onClosePlayerProfile; the profile view model is disposed with this screen.
        /// </summary>
        public void SetData(IPlayerProfileViewModel playerProfileViewModel, Action onClosePlayerProfile, IPlayerViewModel playerViewModel, IAccountMetaDataViewModel accountMetaDataViewModel, IClientMasterImageViewModel clientMasterImageViewModel)
        {
            // Kept so Dispose can dispose it; it stays null if SetData is never called.
            mPlayerProfileViewModel = playerProfileViewModel;
            mBasePanelDepth = CONTENT_BASE_DEPTH;

            // The same onClosePlayerProfile delegate is registered here and given to the close
            // button, and the entry's predicate always returns true.
            mUserInputAction = mUiContext.UserInputHistory.CreateEntry(onClosePlayerProfile, () => true, "PlayerProfileScene.Close");
            CloseButtonPanel.SetData(onClosePlayerProfile, mUiContext);
            // The title is the player's own name.
            NavigationTitlePanel.SetData(playerViewModel.DisplayName.Value, mUiContext);
            // The scene's AddPanel and RemoveAndDisposePanel methods are passed as delegates,
            // along with the shared mSelectedContent and the context.
            PlayerProfilePanel.SetData(playerViewModel, playerProfileViewModel, accountMetaDataViewModel, clientMasterImageViewModel, AddPanel, RemoveAndDisposePanel, mSelectedContent, mUiContext);
            // The dragger receives the scroll panel's DraggablePanel, so SetData must run after
            // the constructor has attached ScrollPlayerProfilePanel.
            PlayerProfileBackgroundDraggerPanel.SetData(ScrollPlayerProfilePanel.DraggablePanel);
            // mBasePanelDepth is 325 here, because the line above sets it from CONTENT_BASE_DEPTH.
            ScrollPlayerProfilePanel.SetData(playerProfileViewModel, mBasePanelDepth);
            // Runs only after every panel has received its data.
            mBindings.Initialize();
        }

        private void InitializeLogic()
        {
        }

        public override void Show()
        {
            // The depths below are assigned after base.Show() returns.
            base.Show();

            // The close button at 622 sits above the title at 621, and both are above the scroll
            // bar at 550 and the content base depth of 325.
            this.CloseButtonPanel.Panel.Depth = 622;
            this.NavigationTitlePanel.Panel.Depth = 621;

            ScrollListScrollBarPanel.Panel.Depth = 550;
        }

        public override void Dispose()
        {
            // The history entry is released first, before the bindings and the view model.
            if (mUserInputAction != null)
            {
                mUserInputAction.Dispose();
                mUserInputAction = null;
            }

            // Logs at info level each time Dispose runs.
            Logger.Info("PlayerProfileSceneLogic.Dispose(): ");
            mBindings.Dispose();
            // Null when SetData was never called; otherwise the scene disposes the profile view
            // model it was given.
            if (mPlayerProfileViewModel != null)
            {
                mPlayerProfileViewModel.Dispose();
            }
            // The base scene is disposed before the owner is told, so the callback runs after
            // every resource here has been released.
            base.Dispose();
            if (this.mOnDestroy != null)
            {
                this.mOnDestroy(this);
            }
        }
    }
}
