/*
 * Wraps the black-screen panel prefab, which holds a single button. The click overloads of SetData
 * attach a click action and can also bind the button's enabled state to another panel's show/hide
 * animation and to an extra flag. The panel overload instead sets up a hide sequence that waits
 * for another panel to be hidden before calling HideFinished. Each SetData initializes the binding
 * repository after adding its bindings. Animations exist only after the panel overload, so Dispose
 * null-checks them.
 */
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using RENSAREN.Client.UserInterface.Animations;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;
using RENSAREN.Client.UserInterface.Bindings;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.UserInterface.Utilities;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;

namespace RENSAREN.Client.UserInterface.BlackScreenPanel
{
    public class BlackScreenPanelLogic : AParsedUserInterfaceBase, IBlackScreenPanel
    {
        /// <summary>
        /// Stays null unless the panel overload of SetData has run.
        /// </summary>
        private AnimationRepository mAnimations;
        public ILogicPanel BlackScreenPanel { get; private set; }
        public ILogicButton Button { get; private set; }
        private readonly BindingRepository mBindings = new BindingRepository();

        public BlackScreenPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/BlackScreenPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            this.BlackScreenPanel = new LogicPanel(null, "/BlackScreenPanel/BlackScreenPanel");
            this.Panel = this.BlackScreenPanel;
            Button = new LogicButton(this.BlackScreenPanel, "/BlackScreenPanel/Button");
            LogicElementList.Add(Button);
            this.BlackScreenPanel.Children.Add(Button);
        }

        public override void Dispose()
        {
            if (mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        /// <summary>
        /// Convenience method for the default case
        /// </summary>
        public void SetData(System.Action clickAction)
        {
            SetClickAction(clickAction);
        }

        /// <summary>
        /// Convenience method for if the button should be disabled while the passed panel is
        /// animating.
        /// </summary>
        public void SetData(System.Action clickAction, IUserInterfaceBase panel)
        {
            // Enabled is the inverse of IsShowHideAnimating: while the panel animates (true), the
            // button is disabled (false).
            mBindings.Bind(panel.IsShowHideAnimating, Element.Enabled(Button), v => !v);
            SetClickAction(clickAction);
        }

        /// <summary>
        /// Convenience method for if the button should be disabled while the panel is animating or
        /// while the passed observable value is true
        /// </summary>
        public void SetData(System.Action clickAction, IUserInterfaceBase panel, IObservableValue<bool> isClaiming)
        {
            // The button is enabled only when neither flag is true. For example, not animating but
            // claiming gives (false, true), and !false && !true is false, so the button stays
            // disabled.
            mBindings.MultiBind(panel.IsShowHideAnimating, isClaiming, Element.Enabled(Button), (show, claim) => !show && !claim);
            SetClickAction(clickAction);
        }

        public void SetData(IUserInterfaceBase panel, Interfaces.UserInterface.IUIContext uiContext)
        {
            // Unlike the click overloads, this one adds no bindings, yet it still initializes the
            // binding repository before the animations.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mAnimations
                .OnHide(this)
                .WaitForHidden(panel)
                .Do(HideFinished);
            CommonBindingInitialize();
            CommanAnimationInitialize();
        }

        private void CommanAnimationInitialize()
        {
            mAnimations.Initialize();
        }

        private void SetClickAction(System.Action clickAction)
        {
            // The click binding is added before Initialize, so the overloads that bind Enabled
            // first have both bindings initialized together.
            mBindings.Click(Button, clickAction);
            CommonBindingInitialize();
        }

        private void CommonBindingInitialize()
        {
            mBindings.Initialize();
        }
    }
}
