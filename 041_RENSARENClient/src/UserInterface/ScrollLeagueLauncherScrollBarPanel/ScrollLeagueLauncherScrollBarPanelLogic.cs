/*
 * Wraps a scrollbar panel loaded from an asset bundle. The constructor builds the root panel, the
 * intro and outro tweeners and the scrollbar element. SetData attaches the show/hide animation
 * once a UI context is available. The exposed ScrollBar is an ILogicScrollbar, the type that
 * ScrollLeagueLauncherPanelLogic.SetData accepts.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ScrollLeagueLauncherScrollBarPanel;
using RENSAREN.Client.UserInterface.Animations;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ScrollLeagueLauncherScrollBarPanel
{
    public class ScrollLeagueLauncherScrollBarPanelLogic : AParsedUserInterfaceBase, IScrollLeagueLauncherScrollBarPanel
    {
        /// <summary>
        /// Created with the instance, so Dispose can always call it. This class registers no
        /// bindings on it.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Null until SetData runs.
        /// </summary>
        private AnimationRepository mAnimations;

        #region IScrollLeagueLauncherScrollBarPanel

        public ILogicPanel ScrollLeagueLauncherScrollBarPanel { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }
        public ILogicScrollbar ScrollBar { get; private set; }
        #endregion

        /// <summary>
        /// Loads the layout under a fixed resource path and builds the elements immediately.
        /// </summary>
        public ScrollLeagueLauncherScrollBarPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/ScrollLeagueLauncherScrollBarPanel", source)
        {
            CreateLogicInstances();
        }
    
        private void CreateLogicInstances()
        {
            // Each element is created under the root panel by path and added to both
            // LogicElementList and the root's children.
            LogicElementList = new List<ILogicElement>();

            ScrollLeagueLauncherScrollBarPanel = new LogicPanel(null, "/ScrollLeagueLauncherScrollBarPanel/ScrollLeagueLauncherScrollBarPanel");
            Panel = ScrollLeagueLauncherScrollBarPanel;

            IntroTween = new LogicTweener(ScrollLeagueLauncherScrollBarPanel, "/ScrollLeagueLauncherScrollBarPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            ScrollLeagueLauncherScrollBarPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(ScrollLeagueLauncherScrollBarPanel, "/ScrollLeagueLauncherScrollBarPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            ScrollLeagueLauncherScrollBarPanel.Children.Add(OutroTween);
            ScrollBar = new LogicScrollbar(ScrollLeagueLauncherScrollBarPanel, "/ScrollLeagueLauncherScrollBarPanel/ScrollBar");
            LogicElementList.Add(ScrollBar);
            ScrollLeagueLauncherScrollBarPanel.Children.Add(ScrollBar);
        }

        /// <summary>
        /// No extra setup is done for this panel.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }

        public void SetData(IUIContext uiContext)
        {
            // Binds the intro and outro tweeners as this panel's show and hide animation, driven
            // by the context's update dispatcher.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);

            // Bindings are initialized before the animations, the same order
            // ScrollLeagueLauncherPanelLogic uses.
            mBindings.Initialize();

            mAnimations.Initialize();
        }

        public override void Dispose()
        {
            // The null check covers disposal before SetData has been called.
            if (mAnimations != null) mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
