/*
 * Keeps a scrolling leaderboard page: entry panels are added from outside, and optional "previous"
 * and "next" paging buttons are kept at the start and end of the content table. SetData stores the
 * board, page size, entity and scrollbar, then binds the board's observable top entry,
 * more-available flag and entries list before calling Initialize. The previous button exists while
 * the top entry differs from 1, and the next button exists while more entries are available. Each
 * binding callback repositions the table and scrolls the view and scrollbar back to zero. SetData
 * must run before any callback fires, since these callbacks read mScrollbar, mUiContext,
 * mLeagueBoard and mPageSize.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ScrollLadderPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.UserInterface.LeaderboardEntryButtonPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ScrollLadderPanel
{
    public class ScrollLadderPanelLogic : AParsedUserInterfaceBase, IScrollLadderPanel
    {
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Both buttons are null whenever they are not shown; the callbacks test for null before
        /// moving or removing them.
        /// </summary>
        private LeaderboardEntryButtonPanelLogic mPreviousButton;
        private LeaderboardEntryButtonPanelLogic mNextButton;

        private int mPageSize;
        private ILeagueBoardViewModel mLeagueBoard;
        private string mEntity;
        private ILogicScrollbar mScrollbar;
        private IUIContext mUiContext;

        public ILogicPanel ScrollLadderPanel { get; private set; }
        public ILogicTable ContentTable { get; private set; }

        public ScrollLadderPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/ScrollLadderPanel", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Only the table goes into LogicElementList; the root panel is assigned to Panel instead.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            ScrollLadderPanel = new LogicPanel(null, "/ScrollLadderPanel/ScrollLadderPanel");
            Panel = ScrollLadderPanel;
            ContentTable = new LogicTable(ScrollLadderPanel, "/ScrollLadderPanel/ContentTable");
            LogicElementList.Add(ContentTable);
            ScrollLadderPanel.Children.Add(ContentTable);
        }

        #region region ILogicElement

        public ILogicDraggablePanel DraggablePanel { get { return ScrollLadderPanel.DraggablePanel; } }

        public override void Dispose()
        {
            mBindings.Dispose();
            base.Dispose();
        }

        #endregion region ILogicElement

        #region region LogicClass

        protected override void InitializeLogicClass()
        {
            // Makes the content table the draggable content of the root panel.
            ScrollLadderPanel.InitializeDraggable(ContentTable);
        }

        /// <summary>
        /// Refreshes layout and drag bounds but keeps the current scroll position, unlike the
        /// binding callbacks, which reset it.
        /// </summary>
        public void Add(IUserInterfaceBase panel)
        {
            ContentTable.Add(panel);
            ContentTable.Reposition();
            ScrollLadderPanel.DraggablePanel.UpdateBounds();
        }

        /// <summary>
        /// Neither repositions the table nor updates drag bounds.
        /// </summary>
        public void Remove(IUserInterfaceBase panel)
        {
            ContentTable.Remove(panel);
        }

        #endregion region LogicClass

        public void SetData(ILeagueBoardViewModel leagueBoard, int entryCount, string entity, ILogicScrollbar scrollBar, IUIContext uiContext)
        {
            mUiContext = uiContext;

            mScrollbar = scrollBar;
            // The scrollbar must be assigned before ResetViewPanelPosition below, which writes
            // mScrollbar.Value.
            ScrollLadderPanel.DraggablePanel.VerticalScrollbar = mScrollbar;
            mEntity = entity;
            mLeagueBoard = leagueBoard;
            mPageSize = entryCount;

            ContentTable.Reposition();
            ResetViewPanelPosition();

            // The previous button is shown whenever the top entry is not the first rank: top entry
            // 1 gives false, and top entry 11 gives true.
            mBindings.Bind<int, bool>(leagueBoard.TopEntry, IsPreviousButtonVisible, entry => entry != 1);
            mBindings.Bind<bool>(leagueBoard.MoreAvailable, HasMoreEntriesAvailable);
            mBindings.ItemAdded<LeagueBoardEntry>(leagueBoard.Entries, RepositionNextButton);
            mBindings.Initialize();
        }

        /// <summary>
        /// The entry itself is ignored, and every added entry pushes the next button back to the
        /// end of the table.
        /// </summary>
        private void RepositionNextButton(LeagueBoardEntry entry)
        {
            if (mNextButton != null)
            {
                ContentTable.MoveElementToEnd(mNextButton);
                ContentTable.Reposition();
                ResetViewPanelPosition();
            }
        }

        private void HasMoreEntriesAvailable(bool moreAvailable)
        {
            if (moreAvailable)
            {
                mNextButton = new LeaderboardEntryButtonPanelLogic(null, mUiContext);
                ContentTable.Add(mNextButton);
                // SetData runs only after the button has been added to the table.
                mNextButton.SetData(Direction.Down, OnNextButtonClicked);
            }
            else
            {
                if (mNextButton != null)
                {
                    ContentTable.Remove(mNextButton);
                    mNextButton.Dispose();
                    mNextButton = null;
                }
            }
            ContentTable.Reposition();
            ResetViewPanelPosition();
        }

        private void OnNextButtonClicked()
        {
            // Requests the following page, for example top entry 11 with page size 10 gives
            // entries 21 to 30.
            mLeagueBoard.PopulatePage((mLeagueBoard.TopEntry.Value +  mPageSize), mLeagueBoard.TopEntry.Value + (mPageSize * 2)-1, mEntity);
        }

        private void IsPreviousButtonVisible(bool isVisible)
        {
            if (isVisible)
            {
                // A repeated true leaves the existing button in place.
                if (mPreviousButton != null) return;
                mPreviousButton = new LeaderboardEntryButtonPanelLogic(null,mUiContext);
                ContentTable.AddFirst(mPreviousButton);
                mPreviousButton.SetData(Direction.Up, OnPreviousButtonClicked);
            }
            else
            {
                if (mPreviousButton != null)
                {
                    ContentTable.Remove(mPreviousButton);
                    mPreviousButton.Dispose();
                    mPreviousButton = null;
                }
            }
            ContentTable.Reposition();
            ResetViewPanelPosition();
        }

        private void OnPreviousButtonClicked()
        {
            // Integer division rounds down to a page index, for example top entry 21 with page
            // size 10 gives page 1, so entries 11 to 20 are requested, and top entry 15 gives page
            // 0, so entries 1 to 10 are requested.
            var page = mLeagueBoard.TopEntry.Value / mPageSize - 1;
            mLeagueBoard.PopulatePage((page * mPageSize)+1, (page * mPageSize) + mPageSize, mEntity);
        }

        private void ResetViewPanelPosition()
        {
            // The drag amount is reset only in the callback, after the bounds have been
            // recomputed, so the reset applies to the new content size.
            ScrollLadderPanel.DraggablePanel.UpdateBounds(() => ScrollLadderPanel.DraggablePanel.SetDragAmount(0, 0, false));
            mScrollbar.Value = 0;
        }
    }
}
