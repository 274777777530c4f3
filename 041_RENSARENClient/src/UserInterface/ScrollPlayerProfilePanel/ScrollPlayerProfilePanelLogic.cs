/*
 * Shows a player profile's content as a draggable, scrollable table of content buttons, with
 * optional previous-page and next-page buttons at the two ends. The first SetData overload stores
 * the UI context and the shared selected-content variable, and attaches an outside scrollbar to
 * the draggable panel. The second overload binds one profile: visible content entries become
 * buttons, and the page flags add or remove the page buttons. It depends on the first overload
 * having run, since its handlers use the stored context, the selection and the scrollbar. After
 * each layout change the table is repositioned and the drag bounds are recomputed, and each new
 * element gets a rising panel depth above the base depth.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.NGUI.DataBinding;

using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using UnityEngine;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.ScrollPlayerProfilePanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.UserInterface.ContentButtonPanel;
using RENSAREN.Client.UserInterface.LeaderboardEntryButtonPanel;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.UserInterface.ScrollPlayerProfilePanel
{
    
    public class ScrollPlayerProfilePanelLogic : AParsedUserInterfaceBase, IScrollPlayerProfilePanel
    {
        
        /// <summary>
        /// Wrap limit for the depth offset. Depths run from base+1 up to base+224; after that, the
        /// next element starts again at base+1.
        /// </summary>
        private const int MAX_DEPTH_OFFSET_CONTENT = 224;
        
        private BindingRepository mBindings;
        
        private ILogicScrollbar mScrollbar;
        
        private IObservableVariable<IContentViewModel> mSelectedContent;
        
        private RENSAREN.Client.UserInterface.LeaderboardEntryButtonPanel.LeaderboardEntryButtonPanelLogic mNextButton;
        
        private RENSAREN.Client.UserInterface.LeaderboardEntryButtonPanel.LeaderboardEntryButtonPanelLogic mPreviousButton;
        
        private int mBasePanelDepth;
        
        private IUIContext mUiContext;
        
        /// <summary>
        /// Shared by content buttons and page buttons, and not reset when a new profile is bound,
        /// so the depths keep counting from where they stopped.
        /// </summary>
        private int mDepthOffsetContent = 0;
        
        private ILogicPanel mScrollPlayerProfilePanel;
        
        public ILogicPanel ScrollPlayerProfilePanel
        {
            get
            {
                return this.mScrollPlayerProfilePanel;
            }
            private set
            {
                this.mScrollPlayerProfilePanel = value;
            }
        }
        
        private ILogicTable mContentTable;
        
        public ILogicTable ContentTable
        {
            get
            {
                return this.mContentTable;
            }
            private set
            {
                this.mContentTable = value;
            }
        }
        
        public ScrollPlayerProfilePanelLogic(AssetBundle source) : 
                base("UserInterface/MetaUI/Panels/ScrollPlayerProfilePanel", source)
        {
            this.CreateLogicInstances();
        }
        
        private void CreateLogicInstances()
        {
            base.LogicElementList = new List<ILogicElement>();
            ScrollPlayerProfilePanel = new LogicPanel(null, "/ScrollPlayerProfilePanel/ScrollPlayerProfilePanel");
            Panel = this.ScrollPlayerProfilePanel;
            ContentTable = new LogicTable(this.ScrollPlayerProfilePanel, "/ScrollPlayerProfilePanel/ContentTable");
            base.LogicElementList.Add(this.ContentTable);
            this.ScrollPlayerProfilePanel.Children.Add(this.ContentTable);
        }
        
        protected override void InitializeLogicClass()
        {
            this.ScrollPlayerProfilePanel.InitializeDraggable(this.ContentTable);
        }
        
        public void SetData(ILogicScrollbar scrollbar, IObservableVariable<IContentViewModel> selectedContent, IUIContext uiContext)
        {
            mUiContext = uiContext;
            mSelectedContent = selectedContent;
            // The chained assignment sets the draggable panel's vertical scrollbar and keeps the
            // same object in mScrollbar, which ResetViewPanelPosition then sets to zero.
            mScrollbar = this.ScrollPlayerProfilePanel.DraggablePanel.VerticalScrollbar = scrollbar;
        }
        
        public ILogicDraggablePanel DraggablePanel
        {
            get
            {
                return this.ScrollPlayerProfilePanel.DraggablePanel;
            }
        }
        
        /// <summary>
        /// Rebinding disposes the previous BindingRepository first, so the old profile's observers
        /// stop calling into this panel.
        /// </summary>
        public void SetData(IPlayerProfileViewModel playerProfile, int basePanelDepth)
        {
            mBasePanelDepth = basePanelDepth;
            
            if(mBindings != null)
            	mBindings.Dispose();
            mBindings = new BindingRepository();

            // Each content entry of the master-image type goes through OnMasterImageAdded to
            // create its button; a removed entry's result goes to OnDeleteEntry.
            mBindings
                .Template(playerProfile.Content, new TemplateTypeEntry<object, IMasterImageContentViewModel>(OnMasterImageAdded, OnDeleteEntry));
            // The lambdas capture playerProfile, so the handlers can read NextPage and
            // PreviousPage when the flags change.
            mBindings.Bind(playerProfile.HasNextPage, hasPage => HandleNextPageChange(hasPage, playerProfile));
            mBindings.Bind(playerProfile.HasPreviousPage, hasPage => HandlePreviousPageChange(hasPage, playerProfile));
            mBindings.Initialize();
        }
        
        private void HandlePreviousPageChange(bool hasPage, IPlayerProfileViewModel playerProfile)
        {
            // A false value with no button present does nothing. Otherwise the button is taken out
            // of the table before the layout is refreshed, and disposed afterwards.
            if (!hasPage)
            {
                if(mPreviousButton == null)
                    return;

                ContentTable.Remove(mPreviousButton);
                ContentTable.Reposition();
                ScrollPlayerProfilePanel.DraggablePanel.UpdateBounds();

                mPreviousButton.Dispose();
                mPreviousButton = null;
            }
            else
            {
                // Clearing any existing button first keeps at most one previous-page button in the
                // table.
                HandlePreviousPageChange(false, playerProfile);
                mPreviousButton = new RENSAREN.Client.UserInterface.LeaderboardEntryButtonPanel.LeaderboardEntryButtonPanelLogic(null, mUiContext);
                // AddFirst puts the previous-page button at the top of the table, above all
                // content.
                ContentTable.AddFirst(mPreviousButton);
                IncreasePanelDepth(mPreviousButton.Panel);
                ContentTable.Reposition();
                ScrollPlayerProfilePanel.DraggablePanel.UpdateBounds();
                mPreviousButton.SetData(Direction.Up, playerProfile.PreviousPage);
            }
        }

        private void HandleNextPageChange(bool hasPage, IPlayerProfileViewModel playerProfile)
        {
            if(!hasPage)
            {
                if(mNextButton == null)
                    return;

                ContentTable.Remove(mNextButton);
                ContentTable.Reposition();
                ScrollPlayerProfilePanel.DraggablePanel.UpdateBounds();

                mNextButton.Dispose();
                mNextButton = null;
            }
            else
            {
                // A true value arriving while a button already exists first removes and disposes
                // the old button.
                HandleNextPageChange(false, playerProfile);
                mNextButton = new LeaderboardEntryButtonPanelLogic(null, mUiContext);
                // Add appends the button at the end. Content added later would land after it,
                // which is why OnMasterImageAdded calls RepositionNextButton.
                ContentTable.Add(mNextButton);
                IncreasePanelDepth(mNextButton.Panel);
                ContentTable.Reposition();
                ScrollPlayerProfilePanel.DraggablePanel.UpdateBounds();
                mNextButton.SetData(Direction.Down, playerProfile.NextPage);
            }
        }
        
        /// <summary>
        /// Moves the next-page button back to the end of the table after new content has been
        /// appended, then scrolls back to the start.
        /// </summary>
        private void RepositionNextButton()
        {
            if(mNextButton != null)
            {
                ContentTable.MoveElementToEnd(mNextButton);
                ContentTable.Reposition();
                ResetViewPanelPosition();
            }
        }

        private IUserInterfaceBase OnMasterImageAdded(IMasterImageContentViewModel masterImage)
        {
            // Invisible entries get no button. The null result reaches OnDeleteEntry later, which
            // skips it.
            if(!masterImage.ShouldBeVisible)
                return null;

            var contentButton = new ContentButtonPanelLogic(null);
            ContentTable.Add(contentButton);
            contentButton.SetData(masterImage, mSelectedContent, mUiContext);
            IncreasePanelDepth(contentButton.Panel);
            ContentTable.Reposition();
            ScrollPlayerProfilePanel.DraggablePanel.UpdateBounds();
            ResetViewPanelPosition();
            // Without this, a content button added after the next-page button would appear below
            // it.
            RepositionNextButton();

            // The toggle is copied once from IsCurrentlySet's current value; later changes to it
            // are not bound here.
            contentButton.ToggleButton.Value = masterImage.IsCurrentlySet.Value;
            return contentButton;
        }
        
        private void IncreasePanelDepth(ILogicPanel panel)
        {
            // Pre-increment: with base 10 and an offset of 0, the first panel gets depth 11. If
            // the offset becomes 224, that panel gets base+224 and the offset resets to 0.
            panel.Depth = mBasePanelDepth + (++mDepthOffsetContent);

            if(mDepthOffsetContent >= MAX_DEPTH_OFFSET_CONTENT)
                mDepthOffsetContent = 0;
        }
        
        private void ResetViewPanelPosition()
        {
            // The drag amount is reset to (0, 0) in a callback after the bounds update, and the
            // scrollbar is set to 0. This needs mScrollbar from the first SetData overload.
            ScrollPlayerProfilePanel.DraggablePanel.UpdateBounds(() => ScrollPlayerProfilePanel.DraggablePanel.SetDragAmount(0, 0, false));
            mScrollbar.Value = 0;
        }
        
        /// <summary>
        /// Only removes the panel from the table; null means the entry was invisible and never
        /// added.
        /// </summary>
        private void OnDeleteEntry(IUserInterfaceBase panel)
        {
            if(panel != null)
                ContentTable.Remove(panel);
        }
        
        public override void Dispose()
        {
            // mBindings is null when the profile overload of SetData was never called.
            if(mBindings != null)
                mBindings.Dispose();
            base.Dispose();
        }
    }
}
