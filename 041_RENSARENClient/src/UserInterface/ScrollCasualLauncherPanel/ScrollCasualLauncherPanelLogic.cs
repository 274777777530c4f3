/*
 * Drives a scrollable list of suggested challengees with optional previous-page and next-page
 * buttons. The constructor creates the logic elements by path, and InitializeLogicClass makes the
 * content table draggable. SetData stores the view model, the challenge controller and the UI
 * context, and hooks up the scrollbar and the show/hide animation. It then binds three things: the
 * challengee collection to ContentPlayerSearchPanelLogic rows, and the two page flags to buttons
 * added or removed at the table's start and end. Each change repositions the table and updates the
 * drag bounds. Adding a row also scrolls back to the top and moves the next button to the end. The
 * handlers read fields stored in SetData, so SetData must run before bindings fire.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using JetBrains.Annotations;
using RENSAREN.Client.Interfaces.UserInterface.ScrollCasualLauncherPanel;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.ContentPlayerSearchPanel;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.UserInterface.LeaderboardEntryButtonPanel;
using UnityEngine;
using RENSAREN.Client.Interfaces.Metagameplay;

namespace RENSAREN.Client.UserInterface.ScrollCasualLauncherPanel 
{
    [UsedImplicitly]
    public class ScrollCasualLauncherPanelLogic : AParsedUserInterfaceBase, IScrollCasualLauncherPanel
    {        
        private AnimationRepository mAnimations;

        /// <summary>
        /// The same scrollbar is set as the draggable panel's vertical scrollbar; it is reset to 0
        /// whenever a row is added.
        /// </summary>
        private ILogicScrollbar mScrollbar = null;
        /// <summary>
        /// Paging buttons are null while that page does not exist; the page handlers create and
        /// dispose them.
        /// </summary>
        private LeaderboardEntryButtonPanelLogic mPreviousButton;
        private LeaderboardEntryButtonPanelLogic mNextButton;
        private ILeaguePlayerSearchViewModel mLeaguePlayerSearchViewModel;
        private IChallengeController mChallengeController;
        private IUIContext mUiContext;

        private ILogicPanel _ScrollCasualLauncherPanel;
        private ILogicTable _ContentTable;
        private ILogicTweener _IntroTween;
        private ILogicTweener _OutroTween;

        public ILogicPanel ScrollCasualLauncherPanel
        {
            get { return _ScrollCasualLauncherPanel; }
            private set { _ScrollCasualLauncherPanel = value; }
        }

        public ILogicTable ContentTable
        {
            get { return _ContentTable; }
            private set { _ContentTable = value; }
        }

        public ILogicTweener IntroTween
        {
            get { return _IntroTween; }
            private set { _IntroTween = value; }
        }

        public ILogicTweener OutroTween
        {
            get { return _OutroTween; }
            private set { _OutroTween = value; }
        }
        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// The base receives the resource path and asset bundle; the logic element tree is created
        /// immediately.
        /// </summary>
        public ScrollCasualLauncherPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/ScrollCasualLauncherPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Each child is registered both in LogicElementList and in the root panel's Children,
            // while the root panel itself is only assigned to base.Panel.
            LogicElementList = new List<ILogicElement>();
            ScrollCasualLauncherPanel = new LogicPanel(null, "/ScrollCasualLauncherPanel/ScrollCasualLauncherPanel");
            
            base.Panel = this.ScrollCasualLauncherPanel;

            ContentTable = new LogicTable(ScrollCasualLauncherPanel, "/ScrollCasualLauncherPanel/ContentTable");
            LogicElementList.Add(ContentTable);
            ScrollCasualLauncherPanel.Children.Add(ContentTable);
            IntroTween = new LogicTweener(ScrollCasualLauncherPanel, "/ScrollCasualLauncherPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            ScrollCasualLauncherPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(ScrollCasualLauncherPanel, "/ScrollCasualLauncherPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            ScrollCasualLauncherPanel.Children.Add(OutroTween);
        }

        protected override void InitializeLogicClass()
        {
            // Makes the content table draggable within the panel; all later code reaches the drag
            // behaviour through ScrollCasualLauncherPanel.DraggablePanel.
            ScrollCasualLauncherPanel.InitializeDraggable(ContentTable);
        }

        public void SetData(ILeaguePlayerSearchViewModel leaguePlayerSearchViewModel, ILogicScrollbar scrollBar, IChallengeController challengeController, IUIContext uiContext)
        {
            mUiContext = uiContext;
            mChallengeController = challengeController;
            mLeaguePlayerSearchViewModel = leaguePlayerSearchViewModel;
            // A chained assignment gives the same scrollbar to the draggable panel and to the
            // field.
            mScrollbar = ScrollCasualLauncherPanel.DraggablePanel.VerticalScrollbar = scrollBar;           
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            // Show and hide are bound to the intro and outro tweens for this panel; the animations
            // are initialized only after the bindings.
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
            // ChallengeeAdded returns the row it builds, and ChallengeeRemoved receives an
            // IUserInterfaceBase to drop from the table.
            mBindings.Template(leaguePlayerSearchViewModel.SuggestedChallengees, ChallengeeAdded, ChallengeeRemoved);
            mBindings.Bind(leaguePlayerSearchViewModel.HasNextPage, HandleNextPageChange);
            mBindings.Bind(leaguePlayerSearchViewModel.HasPreviousPage, HandlePreviousPageChange);
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        public ILogicDraggablePanel DraggablePanel { 
            get {
                return ScrollCasualLauncherPanel.DraggablePanel;
            }
        }

        /// <summary>
        /// Appends a row with ChallengePlayer as its action, then repositions the table and updates
        /// the bounds. It then scrolls back to the top and moves any next button back to the end,
        /// so the button stays after newly appended rows.
        /// </summary>
        private IUserInterfaceBase ChallengeeAdded(IOtherPlayerViewModel viewModel, object arg)
        {
            ContentPlayerSearchPanelLogic searchPlayerContent = new ContentPlayerSearchPanelLogic(null);
            ContentTable.Add(searchPlayerContent);
            searchPlayerContent.SetData(viewModel, mChallengeController.ChallengePlayer);
            ContentTable.Reposition();
            ScrollCasualLauncherPanel.DraggablePanel.UpdateBounds();
            ResetViewPanelPosition();
            RepositionNextButton();
            return searchPlayerContent;
        }

        private void ChallengeeRemoved(IUserInterfaceBase challengee)
        {
            // Null is ignored; removing a row does not reposition the table or update bounds,
            // unlike the paging handlers.
            if (challengee != null)
                ContentTable.Remove(challengee);
        }

        private void HandlePreviousPageChange(bool hasPage)
        {
            // If the page is gone and no button exists, the handler returns without touching the
            // table.
            if (!hasPage)
            {
                if (mPreviousButton == null)
                    return;
                ContentTable.Remove(mPreviousButton);
                ContentTable.Reposition();
                ScrollCasualLauncherPanel.DraggablePanel.UpdateBounds();
                mPreviousButton.Dispose();
                mPreviousButton = null;
               
            }
            else
            {
                // The previous button goes to the front through AddFirst. Its depth is set, and
                // its data is set only after the table has been repositioned and the bounds
                // updated.
                mPreviousButton = new LeaderboardEntryButtonPanelLogic(null, mUiContext);
                ContentTable.AddFirst(mPreviousButton);
                mPreviousButton.Panel.Depth = 926;
                ContentTable.Reposition();
                ScrollCasualLauncherPanel.DraggablePanel.UpdateBounds();
                mPreviousButton.SetData(Direction.Up, mLeaguePlayerSearchViewModel.PreviousPage);
            }
        }

        private void HandleNextPageChange(bool hasPage)
        {
            if (!hasPage)
            {
                if (mNextButton == null)
                    return;
                ContentTable.Remove(mNextButton);
                ContentTable.Reposition();
                ScrollCasualLauncherPanel.DraggablePanel.UpdateBounds();
                mNextButton.Dispose();
                mNextButton = null;
                
            }
            else
            {
                // The next button is appended; rows added later pass it, so ChallengeeAdded moves
                // it back to the end through RepositionNextButton.
                mNextButton = new LeaderboardEntryButtonPanelLogic(null, mUiContext);
                ContentTable.Add(mNextButton);
                mNextButton.Panel.Depth = 926;
                ContentTable.Reposition();
                ScrollCasualLauncherPanel.DraggablePanel.UpdateBounds();
                mNextButton.SetData(Direction.Down, mLeaguePlayerSearchViewModel.NextPage);
            }
        }

        private void RepositionNextButton()
        {
            if (mNextButton != null)
            {
                // Moves the button to the end, then repositions the table and scrolls back to the
                // top.
                ContentTable.MoveElementToEnd(mNextButton);
                ContentTable.Reposition();
                ResetViewPanelPosition();
            }
        }
        private void ResetViewPanelPosition()
        {
            // SetDragAmount(0, 0, false) runs as the UpdateBounds callback, so the scroll reset
            // uses the new bounds; the scrollbar is also zeroed directly.
            ScrollCasualLauncherPanel.DraggablePanel.UpdateBounds(()=>ScrollCasualLauncherPanel.DraggablePanel.SetDragAmount(0, 0, false));
            mScrollbar.Value = 0;
        }

        public override void Dispose()
        {
            // mAnimations stays null if SetData was never called; bindings and the base are
            // disposed in either case.
            if( mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
