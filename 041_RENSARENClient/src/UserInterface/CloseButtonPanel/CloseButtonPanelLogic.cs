/*
 * Builds the logic-side model of a close-button panel and wires its cancel button to a caller's
 * action. The constructor creates the root panel, the cancel button, its icon and two tweeners.
 * SetData first creates the animation repository from the UI context, then registers the click
 * binding, and finally initializes bindings and animations in that order. Dispose releases the
 * animation repository when one exists, then the bindings, then the base class.
 */
namespace RENSAREN.Client.UserInterface.CloseButtonPanel
{
    using System;
    using System.Collections.Generic;

    using Dalvevio.Unity;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI;
    using Dalvevio.Unity.NGUI.DataBinding;
    using Dalvevio.Unity.Timelines.Interfaces;
    using global::RENSAREN.Client.UserInterface.Animations;

    public class CloseButtonPanelLogic : AParsedUserInterfaceBase, Interfaces.UserInterface.CloseButtonPanel.ICloseButtonPanel
    {
        /// <summary>
        /// Root element with a null parent, also exposed through the base Panel property.
        /// </summary>
        public ILogicPanel CloseButtonPanel { get; private set; }
        public ILogicButton CancelButton { get; private set; }
        public ILogicSprite CancelIcon { get; private set; }
        public ILogicTweener ActionButtonPanelIntroTween { get; private set; }
        public ILogicTweener ActionButtonPanelOutroTween { get; private set; }

        /// <summary>
        /// Stays null until SetData runs CommonSetData.
        /// </summary>
        private AnimationRepository mAnimations;
        
        private readonly BindingRepository mBindings = new BindingRepository();

        
        public CloseButtonPanelLogic(UnityEngine.AssetBundle source)
            : base("UserInterface/MetaUI/Panels/CloseButtonPanel", source)
        {
            CreateLogicInstances();
        }


        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            CloseButtonPanel = new LogicPanel(null, "/CloseButtonPanel/CloseButtonPanel");
            Panel = CloseButtonPanel;

            CancelButton = new LogicButton(CloseButtonPanel, "/CloseButtonPanel/CancelScaleGroup/CancelButton");
            LogicElementList.Add(CancelButton);
            CloseButtonPanel.Children.Add(CancelButton);

            // The icon's path lies under the button's path, but its logic parent and Children
            // entry are the panel, not the button.
            CancelIcon = new LogicSprite(CloseButtonPanel, "/CloseButtonPanel/CancelScaleGroup/CancelButton/CancelIcon");
            LogicElementList.Add(CancelIcon);
            CloseButtonPanel.Children.Add(CancelIcon);

            ActionButtonPanelIntroTween = new LogicTweener(CloseButtonPanel, "/CloseButtonPanel/ActionButtonPanelIntroTween");
            LogicElementList.Add(ActionButtonPanelIntroTween);
            CloseButtonPanel.Children.Add(ActionButtonPanelIntroTween);

            ActionButtonPanelOutroTween = new LogicTweener(CloseButtonPanel, "/CloseButtonPanel/ActionButtonPanelOutroTween");
            LogicElementList.Add(ActionButtonPanelOutroTween);
            CloseButtonPanel.Children.Add(ActionButtonPanelOutroTween);
        }

        public override void Dispose()
        {
            // mAnimations is null if SetData was never called, so the check keeps Dispose usable
            // on a panel that was never filled.
            if (mAnimations != null)
                mAnimations.Dispose();

            mBindings.Dispose();

            base.Dispose();
        }

        protected override void InitializeLogicClass() { }

        #region Interface (ICloseButtonPanel) 
        
        /// <summary>
        /// Configure this instance's data.
        /// </summary>
        /// <param name="onClosePlayerProfile">Delegate that will be called, when the user clicks on the close button.</param>
        /// <param name="uiContext">The ui-context for this instance.</param>
        public void SetData(Action onClosePlayerProfile, Interfaces.UserInterface.IUIContext uiContext)
        {
            // Must run before CommonInitialize, which calls mAnimations.Initialize and would hit a
            // null reference without a repository.
            CommonSetData(uiContext);
            
            // Each click on CancelButton invokes the given action through the binding repository.
            mBindings.Click(CancelButton, onClosePlayerProfile);
            
            // Runs only after the click binding is registered, so the initialized bindings include
            // it.
            CommonInitialize();
        }
        #endregion

        
        private void CommonSetData(Interfaces.UserInterface.IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
        }

        /// <summary>
        /// Bindings are initialized first and animations second.
        /// </summary>
        private void CommonInitialize()
        {
            mBindings.Initialize();
            mAnimations.Initialize();
        }
    }
}
