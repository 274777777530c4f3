/*
 * Builds the logic side of a panel whose only interactive content is a background drag area, plus
 * an intro and an outro tween. The constructor maps each element to its path in the asset bundle's
 * panel hierarchy. SetData then links the drag area to an outside draggable panel and wires the
 * two tweens to this panel's show and hide through an AnimationRepository run by the context's
 * update dispatcher. Dispose releases the animations and bindings, then the base.
 */
using System.Collections.Generic;
using Dalvevio.Unity;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.EulaBackgroundDraggerPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.EulaBackgroundDraggerPanel
{
    public class EulaBackgroundDraggerPanelLogic : AParsedUserInterfaceBase, IEulaBackgroundDraggerPanel
    {
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Created only in SetData, so it stays null until SetData is called; Dispose checks for
        /// that.
        /// </summary>
        private AnimationRepository mAnimations;

        public ILogicPanel EulaBackgroundDraggerPanel { get; private set; }
        public ILogicDragPanelContents BackgroundDragger { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }

        public EulaBackgroundDraggerPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/EulaBackgroundDraggerPanel", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Each child element is built with the panel as its parent, then added both to
        /// LogicElementList and to the panel's Children. The panel itself is not in the list but is
        /// exposed through Panel.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            EulaBackgroundDraggerPanel = new LogicPanel(null, "/EulaBackgroundDraggerPanel/EulaBackgroundDraggerPanel");
            Panel = EulaBackgroundDraggerPanel;
            BackgroundDragger = new LogicDragPanelContents(EulaBackgroundDraggerPanel, "/EulaBackgroundDraggerPanel/BackgroundDragger");
            LogicElementList.Add(BackgroundDragger);
            EulaBackgroundDraggerPanel.Children.Add(BackgroundDragger);
            IntroTween = new LogicTweener(EulaBackgroundDraggerPanel, "/EulaBackgroundDraggerPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            EulaBackgroundDraggerPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(EulaBackgroundDraggerPanel, "/EulaBackgroundDraggerPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            EulaBackgroundDraggerPanel.Children.Add(OutroTween);
        }

        public override void Dispose()
        {
            if (mAnimations != null) mAnimations.Dispose();

            mBindings.Dispose();
            // Base disposal comes last, after the animation repository that was bound to this
            // panel's tweens.
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        /// <summary>
        /// The drag area is pointed at the given draggable panel, and the show/hide binding is
        /// registered before both repositories are initialized.
        /// </summary>
        public void SetData(ILogicDraggablePanel draggablePanel, IUIContext uiContext)
        {
            BackgroundDragger.DraggablePanel = draggablePanel;
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
            mBindings.Initialize();
            mAnimations.Initialize();
        }
    }
}
