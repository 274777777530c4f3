/*
 * Wraps a scroll-list scrollbar panel from an asset bundle. Construction builds the root panel,
 * the intro and outro tweeners and a scrollbar element, which other code reaches through
 * ScrollBar. SetData later binds the tweeners as show/hide animation using the context's update
 * dispatcher.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ScrollListScrollBarPanel;
using RENSAREN.Client.UserInterface.Animations;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ScrollListScrollBarPanel
{
    public class ScrollListScrollBarPanelLogic : AParsedUserInterfaceBase, IScrollListScrollBarPanel
    {
        /// <summary>
        /// Exists from construction, so Dispose never meets a null here. No bindings are added to
        /// it in this class.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Stays null until SetData is called.
        /// </summary>
        private AnimationRepository mAnimations;

        #region IScrollListScrollBarPanel

        public ILogicPanel ScrollListScrollBarPanel { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }
        public ILogicScrollbar ScrollBar { get; private set; }
        #endregion

        /// <summary>
        /// Builds the elements immediately after the base has been given the resource path and
        /// bundle.
        /// </summary>
        public ScrollListScrollBarPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/ScrollListScrollBarPanel", source)
        {
            CreateLogicInstances();
        }
    
        private void CreateLogicInstances()
        {
            // Every element is parented to the root panel by path and listed in both
            // LogicElementList and the root's children.
            LogicElementList = new List<ILogicElement>();

            ScrollListScrollBarPanel = new LogicPanel(null, "/ScrollListScrollBarPanel/ScrollListScrollBarPanel");
            Panel = ScrollListScrollBarPanel;

            IntroTween = new LogicTweener(ScrollListScrollBarPanel, "/ScrollListScrollBarPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            ScrollListScrollBarPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(ScrollListScrollBarPanel, "/ScrollListScrollBarPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            ScrollListScrollBarPanel.Children.Add(OutroTween);
            ScrollBar = new LogicScrollbar(ScrollListScrollBarPanel, "/ScrollListScrollBarPanel/ScrollBar");
            LogicElementList.Add(ScrollBar);
            ScrollListScrollBarPanel.Children.Add(ScrollBar);
        }

        public override void Dispose()
        {
            // The animations are only created in SetData, so disposal before SetData skips them.
            if (mAnimations != null) mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// This panel needs no extra setup.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }

        public void SetData(IUIContext uiContext)
        {
            // The intro and outro tweeners become this panel's show and hide animation.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);

            // Initializes an empty binding repository before starting the animations.
            mBindings.Initialize();

            mAnimations.Initialize();
        }
    }
}
