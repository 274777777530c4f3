/*
 * Builds a background drag panel with intro and outro tweens, loaded from a prefab path and an
 * asset bundle. The constructor creates the root panel and its three child elements, and each
 * child is also added to LogicElementList. SetData then creates the animation repository and ties
 * the tweens to this panel's show and hide. After that it sets the drag target and initializes
 * bindings and animations, in that order.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LeagueLauncherBackgroundDraggerPanel;
using RENSAREN.Client.UserInterface.Animations;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LeagueLauncherBackgroundDraggerPanel
{
    public class LeagueLauncherBackgroundDraggerPanelLogic : AParsedUserInterfaceBase, ILeagueLauncherBackgroundDraggerPanel
    {
        /// <summary>
        /// Null until SetData runs, which is why Dispose checks it.
        /// </summary>
        private AnimationRepository mAnimations;
        /// <summary>
        /// Created together with the instance, so Dispose can call it without a null check.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        public ILogicPanel LeagueLauncherBackgroundDraggerPanel { get; private set; }

        public ILogicDragPanelContents BackgroundDragger { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }

        public LeagueLauncherBackgroundDraggerPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/LeagueLauncherBackgroundDraggerPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            LeagueLauncherBackgroundDraggerPanel = new LogicPanel(
                null, "/LeagueLauncherBackgroundDraggerPanel/LeagueLauncherBackgroundDraggerPanel");
            // Registers the root panel with the base class as this panel's panel.
            Panel = LeagueLauncherBackgroundDraggerPanel;
            BackgroundDragger = new LogicDragPanelContents(LeagueLauncherBackgroundDraggerPanel,
                "/LeagueLauncherBackgroundDraggerPanel/BackgroundDragger");
            LogicElementList.Add(BackgroundDragger);
            LeagueLauncherBackgroundDraggerPanel.Children.Add(BackgroundDragger);

            // Found by path under the root panel, like the dragger, and added to both the element
            // list and the root's children.
            IntroTween = new LogicTweener(
                LeagueLauncherBackgroundDraggerPanel,
                "/LeagueLauncherBackgroundDraggerPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            LeagueLauncherBackgroundDraggerPanel.Children.Add(IntroTween);

            OutroTween = new LogicTweener(
                LeagueLauncherBackgroundDraggerPanel,
                "/LeagueLauncherBackgroundDraggerPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            LeagueLauncherBackgroundDraggerPanel.Children.Add(OutroTween);

        }

        protected override void InitializeLogicClass()
        {
            
        }

        public void SetData(ILogicDraggablePanel draggablePanel, IUIContext uiContext)
        {
            // Needs the context's update dispatcher, so no animations exist before this call.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            // Binding happens before the Initialize call at the end of this method, so the intro
            // and outro tweens are attached by the time the repository starts.
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);

            BackgroundDragger.DraggablePanel = draggablePanel;
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        public override void Dispose()
        {
            if (mAnimations != null)
                mAnimations.Dispose();

            mBindings.Dispose();
            base.Dispose();
        }
    }
}
