/*
 * Builds a faction trophies screen from five panels, each attached to its own named anchor when
 * the scene is constructed, plus two anchors that stay empty until paging buttons are added.
 * SetData creates an eight-entry paging view model, registers a close action in the user input
 * history, and passes the context and view models to the panels. The frame panel also receives the
 * scroll list's layout grid. Show then creates the left and right paging buttons and wires them
 * and the scroll list to the same paging view model and three shared observable flags. Dispose
 * releases the input entry and the bindings before the base scene.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesBackgroundPanel;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesScene;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesFramePanel;
using RENSAREN.Client.Interfaces.UserInterface.ScrollItemsPanel;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutTabBackgroundPanel;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutBackButtonPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.UserInterface.FactionTrophiesBackgroundPanel;
using RENSAREN.Client.UserInterface.FactionTrophiesFramePanel;
using RENSAREN.Client.UserInterface.ScrollItemsPanel;
using RENSAREN.Client.UserInterface.LoadoutTabBackgroundPanel;
using RENSAREN.Client.UserInterface.LoadoutBackButtonPanel;
using RENSAREN.Client.UserInterface.Paging;
using RENSAREN.Client.UserInterface.LoadoutPagingButtonPanel;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.FactionTrophiesScene
{
    /// <summary>
    /// Holds two kinds of state: the anchor and panel properties fixed in the constructor, and the
    /// paging fields that stay null until SetData and SetupPaging fill them.
    /// </summary>
    public class FactionTrophiesSceneLogic : ABaseUserInterfaceScene, IFactionTrophiesScene
    {
        private IAchievementListViewModel mAchievementListViewModel = null;
        private LoadoutPagingButtonPanelLogic mLeftButton;
        private LoadoutPagingButtonPanelLogic mRightButton;

        private PagingViewModel<IAchievementViewModel> mPagingViewModel = null;

        private IUIContext mUiContext = null;

        private IUserHistoryEntry mUserInputAction = null;

        /// <summary>
        /// Initialized at the end of SetData and disposed in Dispose, so both calls act on this one
        /// instance for the scene's lifetime.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// This flag and the two below are single instances handed to both paging buttons and the
        /// scroll list, so a change made by one is seen by the others. Previous and next start
        /// false; the enabled flag starts true.
        /// </summary>
        private readonly IObservableVariable<bool> mChangeContentPrevious = new ObservableBool(false);

        private readonly IObservableVariable<bool> mChangeContentNext = new ObservableBool(false);

        private readonly IObservableVariable<bool> mPagingButtonsEnabled = new ObservableBool(true);

        public IAnchorWrapper Anchor_Background0 { get; private set; }

        public IAnchorWrapper Anchor_FactionTrophiesFrame1 { get; private set; }

        public IAnchorWrapper Anchor_PagingButtonLeft2 { get; private set; }

        public IAnchorWrapper Anchor_PagingButtonRight3 { get; private set; }

        public IAnchorWrapper Anchor_ScrollItems4 { get; private set; }

        public IAnchorWrapper Anchor_TabBackground5 { get; private set; }

        public IAnchorWrapper Anchor_BackButton6 { get; private set; }

        public IFactionTrophiesBackgroundPanel FactionTrophiesBackgroundPanel { get; private set; }

        public IFactionTrophiesFramePanel FactionTrophiesFramePanel { get; private set; }

        public IScrollItemsPanel ScrollItemsPanel { get; private set; }

        public ILoadoutTabBackgroundPanel LoadoutTabBackgroundPanel { get; private set; }

        public ILoadoutBackButtonPanel LoadoutBackButtonPanel { get; private set; }

        /// <summary>
        /// Lists only the five panels set in the constructor, in construction order; the paging
        /// buttons join through AddPanel in SetupPaging and are not yielded here.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return FactionTrophiesBackgroundPanel;
                yield return FactionTrophiesFramePanel;
                yield return ScrollItemsPanel;
                yield return LoadoutTabBackgroundPanel;
                yield return LoadoutBackButtonPanel;
            }
        }

        /// <summary>
        /// Yields all seven anchors, including the two paging anchors that hold no panel until Show
        /// runs SetupPaging.
        /// </summary>
        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return Anchor_Background0;
                yield return Anchor_FactionTrophiesFrame1;
                yield return Anchor_PagingButtonLeft2;
                yield return Anchor_PagingButtonRight3;
                yield return Anchor_ScrollItems4;
                yield return Anchor_TabBackground5;
                yield return Anchor_BackButton6;
            }
        }

        /// <summary>
        /// Creates the default panel implementations and passes them by name to the full
        /// constructor, which accepts any implementations of the panel interfaces.
        /// </summary>
        public FactionTrophiesSceneLogic(ILogicRoot logicRoot)
            : this(
                logicRoot
                , factiontrophiesbackgroundpanel: new FactionTrophiesBackgroundPanelLogic()
                , factiontrophiesframepanel: new FactionTrophiesFramePanelLogic()
                , scrollitemspanel: new ScrollItemsPanelLogic()
                , loadouttabbackgroundpanel: new LoadoutTabBackgroundPanelLogic()
                , loadoutbackbuttonpanel: new LoadoutBackButtonPanelLogic()
                )
        {
        }

        public FactionTrophiesSceneLogic(ILogicRoot logicRoot, IFactionTrophiesBackgroundPanel factiontrophiesbackgroundpanel, IFactionTrophiesFramePanel factiontrophiesframepanel, IScrollItemsPanel scrollitemspanel, ILoadoutTabBackgroundPanel loadouttabbackgroundpanel, ILoadoutBackButtonPanel loadoutbackbuttonpanel) : base(logicRoot)
        {
            // Each panel goes through the same steps: create its anchor, attach the panel, then
            // set its z to 0 while reading back its current x and y, so only depth changes.
            Anchor_Background0 = logicRoot.CreateAnchor("Anchor_Background0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);

            FactionTrophiesBackgroundPanel = factiontrophiesbackgroundpanel;
            logicRoot.AttachPanelToAnchor(FactionTrophiesBackgroundPanel, Anchor_Background0);

            FactionTrophiesBackgroundPanel.Position = new Vector3(FactionTrophiesBackgroundPanel.Position.x, FactionTrophiesBackgroundPanel.Position.y, 0f);

            Anchor_FactionTrophiesFrame1 = logicRoot.CreateAnchor("Anchor_FactionTrophiesFrame1", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);

            FactionTrophiesFramePanel = factiontrophiesframepanel;
            logicRoot.AttachPanelToAnchor(FactionTrophiesFramePanel, Anchor_FactionTrophiesFrame1);

            FactionTrophiesFramePanel.Position = new Vector3(FactionTrophiesFramePanel.Position.x, FactionTrophiesFramePanel.Position.y, 0f);

            // Both paging anchors are created here but get their buttons only in SetupPaging;
            // their offsets share y = 18 and differ in x, -400 on the left against 487 on the
            // right.
            Anchor_PagingButtonLeft2 = logicRoot.CreateAnchor("Anchor_PagingButtonLeft2", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(-400f, 18f), null, 0f);

            Anchor_PagingButtonRight3 = logicRoot.CreateAnchor("Anchor_PagingButtonRight3", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(487f, 18f), null, 0f);

            Anchor_ScrollItems4 = logicRoot.CreateAnchor("Anchor_ScrollItems4", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 20f), null, 0f);

            ScrollItemsPanel = scrollitemspanel;
            logicRoot.AttachPanelToAnchor(ScrollItemsPanel, Anchor_ScrollItems4);

            ScrollItemsPanel.Position = new Vector3(ScrollItemsPanel.Position.x, ScrollItemsPanel.Position.y, 0f);

            Anchor_TabBackground5 = logicRoot.CreateAnchor("Anchor_TabBackground5", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);

            LoadoutTabBackgroundPanel = loadouttabbackgroundpanel;
            logicRoot.AttachPanelToAnchor(LoadoutTabBackgroundPanel, Anchor_TabBackground5);

            LoadoutTabBackgroundPanel.Position = new Vector3(LoadoutTabBackgroundPanel.Position.x, LoadoutTabBackgroundPanel.Position.y, 0f);

            // The back button's anchor is the only one on the Top side; every other anchor uses
            // Center.
            Anchor_BackButton6 = logicRoot.CreateAnchor("Anchor_BackButton6", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(-468f, -35f), null, 0f);

            LoadoutBackButtonPanel = loadoutbackbuttonpanel;
            logicRoot.AttachPanelToAnchor(LoadoutBackButtonPanel, Anchor_BackButton6);

            LoadoutBackButtonPanel.Position = new Vector3(LoadoutBackButtonPanel.Position.x, LoadoutBackButtonPanel.Position.y, 0f);

            InitializeLogic();
        }

        private void InitializeLogic()
        {
        }

        /// <summary>
        /// Stores the list and context that SetupPaging hands to the paging buttons and the scroll
        /// list, so it must run before Show. The frame panel fills the paging view model with the
        /// achievements of the faction tab it shows; a page holds 8 entries, as in the shop's
        /// scroll list.
        /// </summary>
        public void SetData(IAchievementListViewModel achievementListViewModel, IUIContext uiContext)
        {
            mAchievementListViewModel = achievementListViewModel;
            mUiContext = uiContext;
            // Created here rather than as a field initializer, so it stays null until SetData. It
            // is the same instance later given to the frame panel, both paging buttons and the
            // scroll list.
            mPagingViewModel = new PagingViewModel<IAchievementViewModel>(8);

            // The back button and the back input both close the scene.
            mUserInputAction = uiContext.UserInputHistory.CreateEntry(CloseWindow, () => true, "FactionTrophiesScene.Close");
            LoadoutBackButtonPanel.SetData(CloseWindow, uiContext);
            LoadoutTabBackgroundPanel.SetData(uiContext);
            FactionTrophiesBackgroundPanel.SetData(uiContext);
            // The frame panel reads ScrollItemsPanel.LayoutGrid, which works because the
            // constructor always assigns ScrollItemsPanel before SetData can be called.
            FactionTrophiesFramePanel.SetData(achievementListViewModel, mPagingViewModel, ScrollItemsPanel.LayoutGrid, uiContext);
            // Bindings are initialized only after every panel has received its data.
            mBindings.Initialize();
        }

        /// <summary>
        /// Serves both as the input history action and as the back button callback. It only hides
        /// the scene; releasing the input entry and bindings is left to Dispose.
        /// </summary>
        private void CloseWindow()
        {
            Hide();
        }

        /// <summary>
        /// The two buttons get the same paging view model, context and flags and differ only in
        /// isRightButton and the anchor they are added to.
        /// </summary>
        private void SetupPaging()
        {
            mLeftButton = new LoadoutPagingButtonPanelLogic();
            AddPanel(mLeftButton, Anchor_PagingButtonLeft2);

            mRightButton = new LoadoutPagingButtonPanelLogic();
            AddPanel(mRightButton, Anchor_PagingButtonRight3);

            // Passing the same three observables to both buttons and to the scroll list keeps
            // their enabled state and page-change requests in step.
            mLeftButton.SetData(mPagingViewModel, isRightButton: false, pagingButtonsEnabled: mPagingButtonsEnabled, changeContentPrevious: mChangeContentPrevious, changeContentNext: mChangeContentNext, uiContext: mUiContext);
            mRightButton.SetData(mPagingViewModel, isRightButton: true, pagingButtonsEnabled: mPagingButtonsEnabled, changeContentPrevious: mChangeContentPrevious, changeContentNext: mChangeContentNext, uiContext: mUiContext);

            // The scroll list receives mPagingViewModel and mUiContext as SetData stored them, so
            // SetData must run before Show.
            ScrollItemsPanel.SetData(mPagingViewModel, mPagingButtonsEnabled, mChangeContentPrevious, mChangeContentNext, mUiContext);
        }

        /// <summary>
        /// base.Show runs first, then the paging buttons are created and wired on top of the shown
        /// scene.
        /// </summary>
        public override void Show()
        {
            base.Show();
            SetupPaging();
        }

        public override void Dispose()
        {
            // The entry exists only after SetData, so a scene disposed without SetData skips this.
            // Nulling it keeps a second Dispose from disposing it again, while mBindings and the
            // base are disposed on every call.
            if (mUserInputAction != null)
            {
                mUserInputAction.Dispose();
                mUserInputAction = null;
            }

            mBindings.Dispose();

            // The base scene is disposed last, after the scene's own input entry and bindings.
            base.Dispose();
        }
    }
}
