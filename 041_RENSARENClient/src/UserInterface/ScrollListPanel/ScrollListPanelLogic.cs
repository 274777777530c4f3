/*
 * Keeps a scrolling list panel with intro and outro tweens, to which other panels are added from
 * outside. Each Add repositions the table and scrolls back to the start after the drag bounds are
 * updated. SetData attaches the scrollbar, creates an animation repository on the UI context's
 * update dispatcher and registers the show and hide tweens for this panel. It then initializes the
 * bindings and the animations.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ScrollListPanel;
using RENSAREN.Client.UserInterface.Animations;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ScrollListPanel
{
    public class ScrollListPanelLogic : AParsedUserInterfaceBase, IScrollListPanel
    {
        private const int MAX_DEPTH_OFFSET = 224;

        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Created only in SetData, so it stays null until then, which is why Dispose checks it.
        /// </summary>
        private AnimationRepository mAnimations;
        private int mPanelDepthOffset;

        public ILogicPanel ScrollListPanel { get; private set; }
        public ILogicTable ContentTable { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }

        public ScrollListPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/ScrollListPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // The table and both tweens are registered both as logic elements and as children of
            // the root panel.
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            ScrollListPanel = new LogicPanel(null, "/ScrollListPanel/ScrollListPanel");
            Panel = ScrollListPanel;
            ContentTable = new LogicTable(ScrollListPanel, "/ScrollListPanel/ContentTable");
            LogicElementList.Add(ContentTable);
            ScrollListPanel.Children.Add(ContentTable);
            IntroTween = new LogicTweener(ScrollListPanel, "/ScrollListPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            ScrollListPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(ScrollListPanel, "/ScrollListPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            ScrollListPanel.Children.Add(OutroTween);
        }

        #region region ILogicElement

        public ILogicDraggablePanel DraggablePanel { get { return ScrollListPanel.DraggablePanel; } }

        public override void Dispose()
        {
            if (mAnimations != null) mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }

        #endregion region ILogicElement


        #region region LogicClass

        protected override void InitializeLogicClass()
        {
            // Makes the content table the draggable content of the root panel.
            ScrollListPanel.InitializeDraggable(ContentTable);
        }

        public void Add(IUserInterfaceBase panel)
        {
            ContentTable.Add(panel);
            ContentTable.Reposition();
            // The drag amount is reset in the callback, after the bounds include the newly added
            // panel.
            ScrollListPanel.DraggablePanel.UpdateBounds(() => ScrollListPanel.DraggablePanel.SetDragAmount(0, 0, false));
        }

        public void SetData(ILogicScrollbar scrollBar, IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            ScrollListPanel.DraggablePanel.VerticalScrollbar = scrollBar;

            // Registers IntroTween and OutroTween with the repository for this panel.
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
            mBindings.Initialize();
            // The animations are initialized only after the tweens have been registered on them.
            mAnimations.Initialize();
        }

        #endregion region LogicClass
    }
}
