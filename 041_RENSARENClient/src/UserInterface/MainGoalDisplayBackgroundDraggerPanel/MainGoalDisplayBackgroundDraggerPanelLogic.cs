/*
 * Builds a full-screen background drag area whose drags are passed to a draggable panel the caller
 * supplies, and gives it intro and outro tweens. The constructor creates the elements. SetData
 * creates the animation repository from an update dispatcher, binds the show/hide tweens, connects
 * the drag target and initializes the bindings and animations. Dispose releases the animations, if
 * SetData created them, then the bindings and then the base class.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.MainGoalDisplayBackgroundDraggerPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compability.Interfaces.Timing;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.MainGoalDisplayBackgroundDraggerPanel {
    public class MainGoalDisplayBackgroundDraggerPanelLogic: AParsedUserInterfaceBase, IMainGoalDisplayBackgroundDraggerPanel {
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Stays null until SetData runs, because it needs the update dispatcher that SetData
        /// receives.
        /// </summary>
        private AnimationRepository mAnimations = null;

        public ILogicPanel MainGoalDisplayBackgroundDraggerPanel { get; private set; }
        public ILogicDragPanelContents BackgroundDragger { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }

        public MainGoalDisplayBackgroundDraggerPanelLogic(AssetBundle source):base("UserInterface/MetaUI/Panels/MainGoalDisplayBackgroundDraggerPanel", source){
            CreateLogicInstances();
        }

        private void CreateLogicInstances(){
            LogicElementList = new List<ILogicElement>();
            
            MainGoalDisplayBackgroundDraggerPanel = new LogicPanel(null, 
                "/MainGoalDisplayBackgroundDraggerPanel/MainGoalDisplayBackgroundDraggerPanel");
            Panel = MainGoalDisplayBackgroundDraggerPanel;

            BackgroundDragger = new LogicDragPanelContents(MainGoalDisplayBackgroundDraggerPanel, 
                "/MainGoalDisplayBackgroundDraggerPanel/BackgroundDragger");
            LogicElementList.Add(BackgroundDragger);
            MainGoalDisplayBackgroundDraggerPanel.Children.Add(BackgroundDragger);

            IntroTween = new LogicTweener(MainGoalDisplayBackgroundDraggerPanel, 
                "/MainGoalDisplayBackgroundDraggerPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            MainGoalDisplayBackgroundDraggerPanel.Children.Add(IntroTween);

            OutroTween = new LogicTweener(MainGoalDisplayBackgroundDraggerPanel, 
                "/MainGoalDisplayBackgroundDraggerPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            MainGoalDisplayBackgroundDraggerPanel.Children.Add(OutroTween);

        }

        public override void Dispose() {
            // The null check lets a panel that never received SetData be disposed without error.
            if (mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass() {
        }

        public void SetData(IUpdateDispatcher updateDispatcher, ILogicDraggablePanel draggablePanel) {
            mAnimations = new AnimationRepository(updateDispatcher);

            // Intro and outro both use a duration of 0.25 and are bound to this panel's own show
            // and hide.
            mAnimations.BindBasicShowHideAnimation(IntroTween, .25f, OutroTween, .25f, this);

            // Drags on this widget are forwarded to the given panel instead of moving the
            // background itself.
            BackgroundDragger.DraggablePanel = draggablePanel;
            
            // Both repositories are initialized only after the tweens and the drag target are
            // configured.
            mBindings.Initialize();
            mAnimations.Initialize();
        }
    }
}
