/*
 * Shows a paged leaderboard in a draggable table, fed by either a league tier board or the
 * survival mode board. Both public SetData overloads choose the board and then call a private
 * SetData. That method attaches the scrollbar, builds the show/hide animation and sets up the
 * bindings. It reads the DraggablePanel that InitializeLogicClass sets up with the content table.
 * Each page request goes through OnPageChange, which asks the view model for a 20-entry range. The
 * board's entry list, its MoreAvailable flag and the local previous-page flag then add and remove
 * entry panels and the up and down buttons at either end of the table.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ScrollLeagueLauncherPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.LeaderboardEntryButtonPanel;
using RENSAREN.Client.UserInterface.LeaderboardEntryPanel;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ScrollLeagueLauncherPanel
{
    public class ScrollLeagueLauncherPanelLogic : AParsedUserInterfaceBase, IScrollLeagueLauncherPanel
    {
        /// <summary>
        /// Number of entries requested per page, and the step by which GoToPreviousPage and
        /// GoToNextPage move the start index.
        /// </summary>
        const int PAGE_ENTRY_COUNT = 20;

        /// <summary>
        /// Start index of the current page, beginning at 1: 1 for the first page, 21 for the
        /// second. OnPageChange treats any value above 1 as having a previous page.
        /// </summary>
        private int mCurrentStartEntryIndex = 1;
        private AnimationRepository mAnimations;
        private readonly BindingRepository mBindings = new BindingRepository();

        private LeaderboardEntryButtonPanelLogic mPreviousButton;
        private LeaderboardEntryButtonPanelLogic mNextButton;
        private ILogicScrollbar mScrollbar;
        private ISimpleLeaderBoardViewModel mSimpleLeaderBoardViewModel;
        private string mEntityId;
        private IUIContext mUiContext;
        /// <summary>
        /// True whenever the current page does not start at 1. It is bound to
        /// HandlePreviousPageChange, so the up button appears and disappears with it.
        /// </summary>
        private readonly IObservableVariable<bool> mHasPreviousPage = new ObservableBool();

        #region IScrollLeagueLauncherPanel

        public ILogicPanel ScrollLeagueLauncherPanel { get; private set; }
        public ILogicTable ContentTable { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }
        #endregion

        /// <summary>
        /// Loads the layout from the given asset bundle under a fixed resource path and builds the
        /// logic elements at once, so the element properties are set before any other call.
        /// </summary>
        public ScrollLeagueLauncherPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/ScrollLeagueLauncherPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Each element below is created under the root panel by its path, then registered both
            // in LogicElementList and in the root's children.
            LogicElementList = new List<ILogicElement>();

            ScrollLeagueLauncherPanel = new LogicPanel(null, "/ScrollLeagueLauncherPanel/ScrollLeagueLauncherPanel");
            // The base class's Panel is set to the same root element.
            Panel = ScrollLeagueLauncherPanel;

            ContentTable = new LogicTable(ScrollLeagueLauncherPanel, "/ScrollLeagueLauncherPanel/ContentTable");
            LogicElementList.Add(ContentTable);
            ScrollLeagueLauncherPanel.Children.Add(ContentTable);
            IntroTween = new LogicTweener(ScrollLeagueLauncherPanel, "/ScrollLeagueLauncherPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            ScrollLeagueLauncherPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(ScrollLeagueLauncherPanel, "/ScrollLeagueLauncherPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            ScrollLeagueLauncherPanel.Children.Add(OutroTween);
        }

        protected override void InitializeLogicClass()
        {
            // Makes the content table the draggable content. SetData, and every later entry or
            // button change, works through ScrollLeagueLauncherPanel.DraggablePanel.
            ScrollLeagueLauncherPanel.InitializeDraggable(ContentTable);
        }

        public void SetData(ILeagueViewModel leagueViewModel, ILogicScrollbar scrollbar, IChallengeController challengeController, string entityId, IUIContext uiContext)
        {
            // Takes the board of the first tier whose Id equals 262150UL. LINQ First throws
            // InvalidOperationException when no tier matches.
            mSimpleLeaderBoardViewModel = leagueViewModel.GetLeagueBoard(leagueViewModel.Tiers.First(l => l.Id == 262150UL));
            SetData(scrollbar, entityId, uiContext);
        }

        public void SetData(ISurvivalModeViewModel survivalModeViewModel, ILogicScrollbar scrollbar, IChallengeController challengeController, string entityId, IUIContext uiContext)
        {
            mSimpleLeaderBoardViewModel = survivalModeViewModel.GetSurvivalModeLeaderBoard();
            SetData(scrollbar, entityId, uiContext);
        }

        private void SetData(ILogicScrollbar scrollbar, string entityId, IUIContext uiContext)
        {
            // Context, entity id and scrollbar are stored first because OnPageChange,
            // AddLeaderboardEntry, the button handlers and ResetViewPanelPosition read them.
            mUiContext = uiContext;
            mEntityId = entityId;
            mScrollbar = scrollbar;
            ScrollLeagueLauncherPanel.DraggablePanel.VerticalScrollbar = scrollbar;

            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);

            // Requests the first page (entries 1 to 20 on a fresh instance) before the bindings
            // below are set up.
            OnPageChange();

            // Creates one LeaderboardEntryPanelLogic per entry of the board through
            // AddLeaderboardEntry. RemoveLeaderboardEntry later receives the panel that call
            // returned.
            mBindings.Template<LeagueBoardEntry, IUserInterfaceBase, int>(
                mSimpleLeaderBoardViewModel.Entries, 
                AddLeaderboardEntry,
                RemoveLeaderboardEntry, new int[] { });
            // The board's MoreAvailable flag controls the down button, and the local previous-page
            // flag controls the up button.
            mBindings.Bind(mSimpleLeaderBoardViewModel.MoreAvailable, HandleNextPageChange);
            mBindings.Bind(mHasPreviousPage, HandlePreviousPageChange);
            mBindings.Initialize();

            mAnimations.Initialize();
        }

        private void GoToPreviousPage()
        {
            // Moves back one page, e.g. from 21 to 1. It is reached only from the up button, which
            // exists only while the start index is above 1.
            mCurrentStartEntryIndex -= PAGE_ENTRY_COUNT;
            OnPageChange();
        }

        private void GoToNextPage()
        {
            // Moves forward one page, e.g. from 1 to 21. It is reached from the down button, which
            // is shown while MoreAvailable is true.
            mCurrentStartEntryIndex += PAGE_ENTRY_COUNT;
            OnPageChange();
        }

        private void OnPageChange()
        {
            // Requests start to start + 19 for the entity id given to SetData, e.g. 21 to 40 for
            // start 21. It then updates the previous-page flag, which adds or removes the up
            // button.
            mSimpleLeaderBoardViewModel.PopulatePage(mCurrentStartEntryIndex, mCurrentStartEntryIndex + PAGE_ENTRY_COUNT - 1, mEntityId);
            mHasPreviousPage.Value = mCurrentStartEntryIndex > 1;
        }

        public ILogicDraggablePanel DraggablePanel
        {
            get { return ScrollLeagueLauncherPanel.DraggablePanel; }
        }

        private IUserInterfaceBase AddLeaderboardEntry(LeagueBoardEntry leagueBoardEntry, int parameter)
        {
            // Adds the entry panel to the table and fills it from the entry. The table is then
            // re-laid out, the drag bounds are refreshed and the view is reset to zero. Finally
            // the down button is moved back to the end, so new entries never land below it.
            var scrollLeagueLauncherPanelEntryLogic = new LeaderboardEntryPanelLogic(null);
            ContentTable.Add(scrollLeagueLauncherPanelEntryLogic);
            scrollLeagueLauncherPanelEntryLogic.SetData(leagueBoardEntry, mUiContext);
            ContentTable.Reposition();
            ScrollLeagueLauncherPanel.DraggablePanel.UpdateBounds();
            ResetViewPanelPosition();
            RepositionNextButton();
            return scrollLeagueLauncherPanelEntryLogic;
        }

        private void RemoveLeaderboardEntry(IUserInterfaceBase panel)
        {
            // Only detaches the panel from the table; it is not disposed or re-laid out here.
            ContentTable.Remove(panel);
        }

        private void HandlePreviousPageChange(bool hasPage)
        {
            // True adds a new up button first in the table, wired to GoToPreviousPage. False
            // removes, disposes and clears any existing up button, and does nothing when there is
            // none.
            if (hasPage)
            {
                mPreviousButton = new LeaderboardEntryButtonPanelLogic(null, mUiContext);

                ContentTable.AddFirst(mPreviousButton);
                mPreviousButton.Panel.Depth = 926;
                ContentTable.Reposition();
                ScrollLeagueLauncherPanel.DraggablePanel.UpdateBounds();
                mPreviousButton.SetData(Direction.Up, GoToPreviousPage);
            }
            else if(mPreviousButton != null)
            {
                ContentTable.Remove(mPreviousButton);
                ContentTable.Reposition();
                ScrollLeagueLauncherPanel.DraggablePanel.UpdateBounds();

                mPreviousButton.Dispose();
                mPreviousButton = null;
            }
        }

        private void HandleNextPageChange(bool hasPage)
        {
            // Mirrors HandlePreviousPageChange for the down button, which is appended at the end
            // of the table and calls GoToNextPage.
            if (hasPage)
            {
                mNextButton = new LeaderboardEntryButtonPanelLogic(null, mUiContext);

                ContentTable.Add(mNextButton);
                mNextButton.Panel.Depth = 926;
                ContentTable.Reposition();
                ScrollLeagueLauncherPanel.DraggablePanel.UpdateBounds();
                mNextButton.SetData(Direction.Down, GoToNextPage);
            }
            else if (mNextButton != null)
            {
                ContentTable.Remove(mNextButton);
                ContentTable.Reposition();
                ScrollLeagueLauncherPanel.DraggablePanel.UpdateBounds();
                
                mNextButton.Dispose();
                mNextButton = null;
            }
        }
        
        /// <summary>
        /// Keeps the down button below entries added after it; with no down button nothing moves.
        /// </summary>
        private void RepositionNextButton()
        {
            if (mNextButton != null)
            {
                ContentTable.MoveElementToEnd(mNextButton);
                ContentTable.Reposition();
                ResetViewPanelPosition();
            }
        }

        private void ResetViewPanelPosition()
        {
            // Sets the drag amount to zero in the callback given to UpdateBounds, so it applies to
            // the refreshed bounds. The scrollbar value is set to zero as well.
            ScrollLeagueLauncherPanel.DraggablePanel.UpdateBounds(()=>ScrollLeagueLauncherPanel.DraggablePanel.SetDragAmount(0, 0, false));
            mScrollbar.Value = 0;
        }

        public override void Dispose ()
		{
            // Animations exist only after SetData, hence the null check. The binding repository is
            // created with the instance, so it is always disposed.
            if (mAnimations != null) mAnimations.Dispose ();
            mBindings.Dispose();
			base.Dispose ();
		}
	}
}
