/*
 * Fills a scrolling league panel with either a season overview or one button per tier, switching
 * whenever an observable flag changes. Each switch aborts pending delayed tasks, clears the table,
 * rebuilds the content and scrolls back to the top. In an active season the overview shows the
 * reward title and image and the current map. Two delayed tasks are scheduled on the UI context's
 * update dispatcher: one refreshes the map at the next map start, and the other rebuilds
 * everything at season end. Between seasons only the next map is shown, and a rebuild is scheduled
 * for the next season's start.
 */
using System;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ScrollLeaguePanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.UserInterface.LeagueImagePanel;
using RENSAREN.Client.UserInterface.LeagueTitlePanel;
using RENSAREN.Client.UserInterface.TierButtonPanel;
using RENSAREN.Core.Compability.Time;
using RENSAREN.Core.Compability.Timing;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ScrollLeaguePanel
{
    public partial class ScrollLeaguePanelLogic : AParsedUserInterfaceBase, IScrollLeaguePanel
    {
        private readonly BindingRepository mBindings = new BindingRepository();

        private ILeagueViewModel mViewModel;
        private Action<ILeagueBoardViewModel> mShowLeagueBoard;
        private IObservableVariable<bool> mIsShowingOverview;

        /// <summary>
        /// The panel task rebuilds the whole content, and the map task refreshes only the map title
        /// and image; at most one of each is pending.
        /// </summary>
        private DelayTask mPanelUpdateTask;
        private DelayTask mMapUpdateTask;

        private ILogicScrollbar mScrollbar;

        private IUIContext mUiContext;

        public ILogicPanel ScrollLeaguePanel { get; private set; }
        public ILogicTable ContentTable { get; private set; }

        public ScrollLeaguePanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/ScrollLeaguePanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            ScrollLeaguePanel = new LogicPanel(null, "/ScrollLeaguePanel/ScrollLeaguePanel");
            Panel = ScrollLeaguePanel;
            ContentTable = new LogicTable(ScrollLeaguePanel, "/ScrollLeaguePanel/ContentTable");
            LogicElementList.Add(ContentTable);
            ScrollLeaguePanel.Children.Add(ContentTable);
        }

        #region region ILogicElement

        public ILogicDraggablePanel DraggablePanel { get { return ScrollLeaguePanel.DraggablePanel; } }

        public override void Dispose()
        {
            mBindings.Dispose();
            DisposeUpdateTask(ref mPanelUpdateTask);
            DisposeUpdateTask(ref mMapUpdateTask);
            base.Dispose();
        }

        /// <summary>
        /// Taking the field by ref lets it be cleared here, so the method can run any number of
        /// times and does nothing on null.
        /// </summary>
        private void DisposeUpdateTask(ref DelayTask updateTask)
        {
            if (updateTask != null)
            {
                updateTask.Abort();
                updateTask = null;
            }
        }

        #endregion region ILogicElement

        #region region LogicClass

        protected override void InitializeLogicClass()
        {
            ScrollLeaguePanel.InitializeDraggable(ContentTable);
        }

        public void SetData(ILeagueViewModel viewModel, IObservableVariable<bool> isShowingOverview, Action<ILeagueBoardViewModel> showLeagueBoard, ILogicScrollbar scrollBar, IUIContext uiContext)
        {
            mUiContext = uiContext;

            // Stored before the binding is registered, since UpdateContent writes
            // mScrollbar.Value.
            mScrollbar = scrollBar;
            mIsShowingOverview = isShowingOverview;
            mShowLeagueBoard = showLeagueBoard;
            mViewModel = viewModel;

            mBindings.Bind<bool>(isShowingOverview, UpdateContent);
            ScrollLeaguePanel.DraggablePanel.VerticalScrollbar = mScrollbar;

            mBindings.Initialize();
        }

        private void UpdateContent(bool showOverview)
        {
            // Pending tasks are aborted before the table is cleared, so a task created for earlier
            // content cannot later update panels that are gone.
            DisposeUpdateTask(ref mPanelUpdateTask);
            DisposeUpdateTask(ref mMapUpdateTask);

            ContentTable.ClearAllContent();

            if (showOverview)
                ShowOverview();
            else
                ShowTiers();

            ContentTable.Reposition();
            ScrollLeaguePanel.DraggablePanel.UpdateBounds(() => ScrollLeaguePanel.DraggablePanel.SetDragAmount(0, 0, false));
            mScrollbar.Value = 0;
        }

        private void ShowTiers()
        {
            foreach (var tier in mViewModel.Tiers)
            {
                var button = new TierButtonPanelLogic(null);
                ContentTable.Add(button);
                button.SetData(mViewModel, tier, mShowLeagueBoard);
            }
        }

        /// <summary>
        /// A current season selects the active layout; without one, the between-seasons layout is
        /// used.
        /// </summary>
        private void ShowOverview()
        {
            var currentSeason = mViewModel.CurrentSeason;
            if (currentSeason != null)
                ShowActiveState(mViewModel, currentSeason);
            else
                ShowInactiveState(mViewModel);
        }

        private void ShowActiveState(ILeagueViewModel viewModel, ServerClientCommons.Interfaces.Metagameplay.Leagues.LeagueSeason currentSeason)
        {
            var title = new LeagueTitlePanelLogic(null);
            ContentTable.Add(title);
            // An empty first reward title yields an empty line instead of a translation, while the
            // second title is always translated.
            var titleText = string.IsNullOrEmpty(currentSeason.RewardTitle1)
                    ? string.Empty
                    : LocalizationManager.Instance.TranslateText(currentSeason.RewardTitle1);
            title.SetData(titleText, LocalizationManager.Instance.TranslateText(currentSeason.RewardTitle2));

            var image = new LeagueImagePanelLogic(null);
            ContentTable.Add(image);
            image.SetData(currentSeason.RewardImage);

            var mapTitle = new LeagueTitlePanelLogic(null);
            ContentTable.Add(mapTitle);
            var mapImage = new LeagueImagePanelLogic(null);
            ContentTable.Add(mapImage);
            // Fills the map panels now; the same call is scheduled below for the next map change.
            UpdateMapUi(viewModel, mapTitle, mapImage);

            var endTime = viewModel.NextMapStartTime;
            // The callback captures these panel instances, and after it runs no further map
            // refresh is scheduled until the content is rebuilt.
            ScheduleUpdateTask(ref mMapUpdateTask, endTime, () => UpdateMapUi(viewModel, mapTitle, mapImage));
            // The callback reads the flag's value when it fires, so the rebuild follows the view
            // that is shown at that time.
            ScheduleUpdateTask(ref mPanelUpdateTask, currentSeason.EndDate, () => UpdateContent(mIsShowingOverview.Value));
        }

        /// <summary>
        /// Between seasons the map that comes next is shown, and the content is rebuilt when the
        /// next season starts. Nothing is shown while no next season is announced.
        /// </summary>
        private void ShowInactiveState(ILeagueViewModel viewModel)
        {
            var nextSeason = viewModel.NextSeason;
            // Without a next season and next map, nothing is added and no task is scheduled, so
            // content changes only when the flag changes.
            if (nextSeason == null || viewModel.NextMap == null)
                return;

            var mapTitle = new LeagueTitlePanelLogic(null);
            ContentTable.Add(mapTitle);
            var mapImage = new LeagueImagePanelLogic(null);
            ContentTable.Add(mapImage);
            mapTitle.SetData(LocalizationManager.Instance.TranslateText("LeagueScreen_MapTitle"), LocalizationManager.Instance.TranslateText(viewModel.NextMap.Name));
            mapImage.SetData(viewModel.NextMap.Icon);

            ScheduleUpdateTask(ref mPanelUpdateTask, nextSeason.StartDate, () => UpdateContent(mIsShowingOverview.Value));
        }

        private void UpdateMapUi(ILeagueViewModel viewModel, LeagueTitlePanelLogic mapTitle, LeagueImagePanelLogic mapImage)
        {
            var map = viewModel.CurrentMap;
            mapTitle.SetData(LocalizationManager.Instance.TranslateText("LeagueScreen_MapTitle"), LocalizationManager.Instance.TranslateText(map.Name));
            mapImage.SetData(map.Icon);
        }

        private void ScheduleUpdateTask(ref DelayTask updateTask, DateTime executeAt, Action delayedTask)
        {
            // Scheduling into a slot first aborts the task already pending there.
            DisposeUpdateTask(ref updateTask);
            // One second is added so the task fires after the boundary has passed; for example, a
            // time 30 seconds ahead gives a 31 second delay.
            var timeToUpdate = (float)(executeAt - ATimeProvider.Current.UtcNow).TotalSeconds + 1;
            updateTask = new DelayTask(timeToUpdate, delayedTask);
            mUiContext.UpdateDispatcher.Schedule(updateTask);
        }

        #endregion region LogicClass
    }
}
