/*
 * Builds a leaderboard screen for one league tier out of seven sub-panels placed on six top-side
 * anchors, and fills it with one page of entries. The constructor chain creates the anchors,
 * attaches the panels and flattens their depth. The four-argument constructor also stores the
 * entity, UI context and close callback that SetData uses later. SetData picks the page start,
 * asks the view model to populate that page, and registers bindings for entries, tier visuals and
 * the back button. Only after those bindings are initialized does it configure the ladder and
 * dragger panels, and Dispose releases the bindings before the base scene.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.LeaderboardBackgroundDraggerPanel;
using RENSAREN.Client.Interfaces.UserInterface.LeaderboardScene;
using RENSAREN.Client.Interfaces.UserInterface.LeaderboardPanel;
using RENSAREN.Client.Interfaces.UserInterface.TierHeaderBackgroundPanel;
using RENSAREN.Client.Interfaces.UserInterface.NavigationTitlePanel;
using RENSAREN.Client.Interfaces.UserInterface.BackButtonPanel;
using RENSAREN.Client.Interfaces.UserInterface.ScrollLadderPanel;
using RENSAREN.Client.Interfaces.UserInterface.ScrollListScrollBarPanel;
using RENSAREN.Client.UserInterface.LeaderboardBackgroundDraggerPanel;
using RENSAREN.Client.UserInterface.LeaderboardPanel;
using RENSAREN.Client.UserInterface.TierHeaderBackgroundPanel;
using RENSAREN.Client.UserInterface.NavigationTitlePanel;
using RENSAREN.Client.UserInterface.BackButtonPanel;
using RENSAREN.Client.UserInterface.ScrollLadderPanel;
using RENSAREN.Client.UserInterface.ScrollListScrollBarPanel;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.LeaderboardEntryPanel;
using RENSAREN.Client.UserInterface.Utilities;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using UnityEngine;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.UserInterface.LeaderboardScene
{
    public class LeaderboardSceneLogic : ABaseUserInterfaceScene, ILeaderboardScene
    
    {
    	/// <summary>
    	/// Page size: it sets where a page starts, how far the requested range reaches, and the
    	/// value passed to the ladder panel.
    	/// </summary>
    	private const int ENTRY_COUNT = 20;

	    private ILeagueBoardViewModel         mLeagueBoardViewModel;
        private readonly Action<ILeaderboardScene> mCloseCallback;
	    /// <summary>
	    /// Holds every binding registered in SetData; they take effect at Initialize and are
	    /// released in Dispose.
	    /// </summary>
	    private readonly BindingRepository    mBindings = new BindingRepository();
        /// <summary>
        /// Set only by the four-argument constructor; with the other constructors this and the two
        /// fields around it stay null and are passed on as null.
        /// </summary>
        private readonly string               mEntity;
        private readonly IUIContext           mUiContext;

        public IAnchorWrapper Anchor_Leaderboard0 { get; private set; }
        public IAnchorWrapper Anchor_NavigationRight1 { get; private set; }
        public IAnchorWrapper Anchor_NavigationTitle2 { get; private set; }
        public IAnchorWrapper Anchor_NavigationLeft3 { get; private set; }
        public IAnchorWrapper Anchor_ScrollLadder4 { get; private set; }
        public IAnchorWrapper Anchor_ScrollListScrollBar5 { get; private set; }
        public ILeaderboardBackgroundDraggerPanel LeaderboardBackgroundDraggerPanel { get; private set; }
        public ILeaderboardPanel LeaderboardPanel { get; private set; }
        public ITierHeaderBackgroundPanel TierHeaderBackgroundPanel { get; private set; }
        public INavigationTitlePanel NavigationTitlePanel { get; private set; }
        public IBackButtonPanel BackButtonPanel { get; private set; }
        public IScrollLadderPanel ScrollLadderPanel { get; private set; }
        public IScrollListScrollBarPanel ScrollListScrollBarPanel { get; private set; }
        /// <summary>
        /// Yields seven panels in the same order the constructor attaches them, while Anchors
        /// yields six because two panels share Anchor_Leaderboard0.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return LeaderboardBackgroundDraggerPanel;
                yield return LeaderboardPanel;
                yield return TierHeaderBackgroundPanel;
                yield return NavigationTitlePanel;
                yield return BackButtonPanel;
                yield return ScrollLadderPanel;
                yield return ScrollListScrollBarPanel;
            }
        }

        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return Anchor_Leaderboard0;
                yield return Anchor_NavigationRight1;
                yield return Anchor_NavigationTitle2;
                yield return Anchor_NavigationLeft3;
                yield return Anchor_ScrollLadder4;
                yield return Anchor_ScrollListScrollBar5;
            }
        }

        /// <summary>
        /// Creates each default panel logic with a null argument and hands them to the full
        /// constructor.
        /// </summary>
        public LeaderboardSceneLogic(ILogicRoot logicRoot): this(logicRoot, new LeaderboardBackgroundDraggerPanelLogic(null), new LeaderboardPanelLogic(null), new TierHeaderBackgroundPanelLogic(null), new NavigationTitlePanelLogic(null), new BackButtonPanelLogic(null), new ScrollLadderPanelLogic(null), new ScrollListScrollBarPanelLogic(null))
        {
        }
        public LeaderboardSceneLogic(ILogicRoot logicRoot, ILeaderboardBackgroundDraggerPanel leaderboardbackgrounddraggerpanel, ILeaderboardPanel leaderboardpanel, ITierHeaderBackgroundPanel tierheaderbackgroundpanel, INavigationTitlePanel navigationtitlepanel, IBackButtonPanel backbuttonpanel, IScrollLadderPanel scrollladderpanel, IScrollListScrollBarPanel scrolllistscrollbarpanel) : base(logicRoot)
        {
            // Each anchor is created before the panels attached to it; the last vector is the
            // offset from the top side, here 104 units down.
            Anchor_Leaderboard0 = logicRoot.CreateAnchor("Anchor_Leaderboard0",UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(0f, -104f));
            LeaderboardBackgroundDraggerPanel = leaderboardbackgrounddraggerpanel;
            logicRoot.AttachPanelToAnchor(LeaderboardBackgroundDraggerPanel, Anchor_Leaderboard0);
            // Position is read back after attaching, so x and y keep whatever attaching produced
            // and only z is forced to 0; every panel gets the same treatment.
            LeaderboardBackgroundDraggerPanel.Position = new Vector3(LeaderboardBackgroundDraggerPanel.Position.x, LeaderboardBackgroundDraggerPanel.Position.y, 0f);
            LeaderboardPanel = leaderboardpanel;
            logicRoot.AttachPanelToAnchor(LeaderboardPanel, Anchor_Leaderboard0);
            LeaderboardPanel.Position = new Vector3(LeaderboardPanel.Position.x, LeaderboardPanel.Position.y, 0f);
            // A second panel is not attached here; Anchor_Leaderboard0 already hosts both the
            // background dragger and the leaderboard panel.
            Anchor_NavigationRight1 = logicRoot.CreateAnchor("Anchor_NavigationRight1",UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(512f, 0f));
            TierHeaderBackgroundPanel = tierheaderbackgroundpanel;
            logicRoot.AttachPanelToAnchor(TierHeaderBackgroundPanel, Anchor_NavigationRight1);
            TierHeaderBackgroundPanel.Position = new Vector3(TierHeaderBackgroundPanel.Position.x, TierHeaderBackgroundPanel.Position.y, 0f);
            Anchor_NavigationTitle2 = logicRoot.CreateAnchor("Anchor_NavigationTitle2",UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(0f, 0f));
            NavigationTitlePanel = navigationtitlepanel;
            logicRoot.AttachPanelToAnchor(NavigationTitlePanel, Anchor_NavigationTitle2);
            NavigationTitlePanel.Position = new Vector3(NavigationTitlePanel.Position.x, NavigationTitlePanel.Position.y, 0f);
            // The back button sits 432 units left of centre and 8 up, mirroring the 512-unit right
            // offset of the tier header.
            Anchor_NavigationLeft3 = logicRoot.CreateAnchor("Anchor_NavigationLeft3",UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(-432f, 8f));
            BackButtonPanel = backbuttonpanel;
            logicRoot.AttachPanelToAnchor(BackButtonPanel, Anchor_NavigationLeft3);
            BackButtonPanel.Position = new Vector3(BackButtonPanel.Position.x, BackButtonPanel.Position.y, 0f);
            Anchor_ScrollLadder4 = logicRoot.CreateAnchor("Anchor_ScrollLadder4",UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(-492f, -170f));
            ScrollLadderPanel = scrollladderpanel;
            logicRoot.AttachPanelToAnchor(ScrollLadderPanel, Anchor_ScrollLadder4);
            ScrollLadderPanel.Position = new Vector3(ScrollLadderPanel.Position.x, ScrollLadderPanel.Position.y, 0f);
            Anchor_ScrollListScrollBar5 = logicRoot.CreateAnchor("Anchor_ScrollListScrollBar5",UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(492f, -210f));
            ScrollListScrollBarPanel = scrolllistscrollbarpanel;
            logicRoot.AttachPanelToAnchor(ScrollListScrollBarPanel, Anchor_ScrollListScrollBar5);
            ScrollListScrollBarPanel.Position = new Vector3(ScrollListScrollBarPanel.Position.x, ScrollListScrollBarPanel.Position.y, 0f);
            // Runs after every anchor and panel is in place; the method body is empty.
            InitializeLogic();
        }

        /// <summary>
        /// Chains to this(logicRoot) first, so all panels exist before the readonly fields are
        /// assigned.
        /// </summary>
        public LeaderboardSceneLogic(ILogicRoot logicRoot, Action<ILeaderboardScene> closeCallback, string entity, IUIContext uiContext) : this(logicRoot)
        {
            mEntity          = entity;
            mUiContext       = uiContext;
            mCloseCallback   = closeCallback;
        }

        public void SetData(ILeagueBoardViewModel viewModel, IPlayerViewModel player)
        {
            int  start;
            
            // The page is placed around the player's rank only when the player has a current tier
            // whose name equals this board's tier; any other board opens at rank 1.
            if((player.PlayerSeasonViewModel.CurrentTier.Value != null) && (viewModel.TierName == player.PlayerSeasonViewModel.CurrentTier.Value.Name))
            {
                // A rank of 0 still lands on page 1: (0 - 1) / 20 = -0.05 truncates to 0, so start
                // is 1.
                int  playerRank = player.PlayerSeasonViewModel.Rank.Value;
                // The cast truncates toward zero, snapping the rank to a page start: rank 45 gives
                // 44 / 20 = 2.2, then 2, then 2 * 20 + 1 = 41, so the page covers 41 to 60. Rank 7
                // or rank 20 gives 0, so the page starts at 1.
                start = (int)((double)(playerRank - 1) / ENTRY_COUNT) * ENTRY_COUNT + 1;
            }
            else
            {
                start = 1;
            }

            mLeagueBoardViewModel = viewModel;
            // Requests an inclusive range of ENTRY_COUNT ranks, e.g. start 41 asks for 41 to 60,
            // scoped by mEntity.
            viewModel.PopulatePage(start, start + ENTRY_COUNT - 1, mEntity);
            // Each entry added to Entries becomes a panel through AddLeaderboardEntry; the panel
            // that method returns is the one later handed to RemoveLeaderboardEntry.
            mBindings
                .Template<LeagueBoardEntry, IUserInterfaceBase, int>(mLeagueBoardViewModel.Entries, AddLeaderboardEntry, RemoveLeaderboardEntry, new int[] { });
            // The lambda passes this scene to the callback, so the caller decides how the screen
            // is closed.
            mBindings.Click(BackButtonPanel.Button, () => mCloseCallback(this));
                
            // One TierColor value is bound once to four header widgets: both gradients and both
            // lines.
            mBindings.BindOnce(mLeagueBoardViewModel.TierColor, TierHeaderBackgroundPanel.GradientInner.Color());
            mBindings.BindOnce(mLeagueBoardViewModel.TierColor, TierHeaderBackgroundPanel.GradientOuter.Color());
            mBindings.BindOnce(mLeagueBoardViewModel.TierColor, TierHeaderBackgroundPanel.LineBottom.Color());
            mBindings.BindOnce(mLeagueBoardViewModel.TierColor, TierHeaderBackgroundPanel.LineTop.Color());
            // The icon path goes through IconPathes.Clipped before it reaches the texture.
            mBindings.BindOnce(mLeagueBoardViewModel.TierIconPath, TierHeaderBackgroundPanel.Icon.Texture(), IconPathes.Clipped);
            // The tier name is used as the localization key for the title.
            NavigationTitlePanel.SetData(LocalizationManager.Instance.TranslateText(mLeagueBoardViewModel.TierName), mUiContext);

            BackButtonPanel.SetData("LeaderboardScene_BackButton", mUiContext);
            
            // Called only after every binding above is registered.
            mBindings.Initialize();

            // Runs after bindings are initialized and receives the scroll bar from the separate
            // scroll bar panel, linking the two.
            ScrollLadderPanel.SetData(mLeagueBoardViewModel, ENTRY_COUNT, mEntity, ScrollListScrollBarPanel.ScrollBar, mUiContext);
            // Comes last because it reads DraggablePanel from the ladder panel, which was set up
            // on the previous line.
            LeaderboardBackgroundDraggerPanel.SetData(ScrollLadderPanel.DraggablePanel);
        }

        /// <summary>
        /// The panel is added to the ladder before SetData and Show, so it is already a child when
        /// it fills and appears; the int parameter is unused.
        /// </summary>
        private IUserInterfaceBase AddLeaderboardEntry(LeagueBoardEntry leagueBoardEntry, int parameter)
        {
            LeaderboardEntryPanelLogic    panel = new LeaderboardEntryPanelLogic(null);
            ScrollLadderPanel.Add(panel);
            panel.SetData(leagueBoardEntry, mUiContext);
            panel.Show();
            return panel;
        }

        /// <summary>
        /// Receives the same panel instance that AddLeaderboardEntry returned for the removed
        /// entry.
        /// </summary>
        private void RemoveLeaderboardEntry(IUserInterfaceBase panel)
        {
            ScrollLadderPanel.Remove(panel);
        }

        private void InitializeLogic()
        {
        }


        public override void Dispose()
        {
            // Bindings are disposed before base.Dispose, which runs in every case.
            if(mBindings!=null) mBindings.Dispose();
            base.Dispose();
        }
    }
}
