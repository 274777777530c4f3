/*
 * Wraps the back-button panel prefab loaded from an asset bundle. The constructor builds logic
 * handles for the panel, its button, the button icon and two tweeners. SetData then wires a
 * translated label and show/hide animations, so the handles exist before any SetData call. SetData
 * builds an AnimationRepository from the context's update dispatcher, binds the intro and outro
 * tweeners, and queues the label binding; only after that does it initialize bindings and
 * animations. Dispose releases the animations if SetData created them, then the bindings, then the
 * base.
 */
using RENSAREN.Client.Interfaces.UserInterface.BackButtonPanel;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using RENSAREN.Client.UserInterface.Animations;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;
using RENSAREN.Client.UserInterface.Utilities;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;

namespace RENSAREN.Client.UserInterface.BackButtonPanel
{
    public class BackButtonPanelLogic : AParsedUserInterfaceBase, IBackButtonPanel
    {
        /// <summary>
        /// Created only in CommonSetData, so it stays null until SetData runs; Dispose checks for
        /// that before disposing.
        /// </summary>
        private AnimationRepository mAnimations;
        public ILogicPanel BackButtonPanel { get; private set; }
        public ILogicButton Button { get; private set; }
        public ILogicSprite Icon { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }
        /// <summary>
        /// Holds the label binding; it is created with the object, so Dispose can release it
        /// without a null check.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        public BackButtonPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/BackButtonPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Each handle is added both to LogicElementList and to the root panel's Children, and
            // each path starts under the BackButtonPanel root of the prefab.
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            this.BackButtonPanel = new LogicPanel(null, "/BackButtonPanel/BackButtonPanel");
            // The root panel is also exposed through the base Panel property.
            this.Panel = this.BackButtonPanel;
            Button = new LogicButton(this.BackButtonPanel, "/BackButtonPanel/ButtonGroup/Button");
            LogicElementList.Add(Button);
            this.BackButtonPanel.Children.Add(Button);
            Icon = new LogicSprite(this.BackButtonPanel, "/BackButtonPanel/ButtonGroup/Button/ButtonContent/Icon");
            LogicElementList.Add(Icon);
            this.BackButtonPanel.Children.Add(Icon);
            IntroTween = new LogicTweener(this.BackButtonPanel, "/BackButtonPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            this.BackButtonPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(this.BackButtonPanel, "/BackButtonPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            this.BackButtonPanel.Children.Add(OutroTween);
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

        private void CommonSetData(Interfaces.UserInterface.IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            // The intro and outro tweeners drive this panel's show and hide.
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
        }

        public void SetData(string label, Interfaces.UserInterface.IUIContext uiContext)
        {
            CommonSetData(uiContext);
            SetLocalizedText(label);
            // Runs last so the label binding queued just before is included when the bindings
            // initialize.
            CommonInitialize();
        }

        private void SetLocalizedText(string label)
        {
            // The label is passed through the localization manager first, and the button text
            // receives the translated string rather than the raw key.
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText(label), Element.Text(Button));
        }

        private void CommonInitialize()
        {
            mBindings.Initialize();
            mAnimations.Initialize();
        }
    }
}
