/*
 * Drives a one-label panel that shows a temporary help message. The constructor builds the logic
 * tree of the panel and its Message label. SetData then binds the panel's visibility and the
 * label's text to observable values. Visibility depends on two inputs at once. Dispose releases
 * the animations, then the bindings, then the base.
 */
using RENSAREN.Client.Interfaces.UserInterface.SystemMessagePanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.SystemMessagePanel
{
    public class SystemMessagePanelLogic : Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI.AParsedUserInterfaceBase, ISystemMessagePanel
    {
        #region Properties
        /// <summary>
        /// Stays null until SetData runs, which is why Dispose checks it before disposing.
        /// </summary>
        private AnimationRepository mAnimations;

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel SystemMessagePanel { get; private set; }

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel Message { get; private set; }

        #endregion
        #region Repositories

        readonly Dalvevio.Unity.NGUI.DataBinding.BindingRepository mBindings = new Dalvevio.Unity.NGUI.DataBinding.BindingRepository();

        #endregion
        #region Constructors

        /// <summary>
        /// The bundle defaults to null and goes with the asset path to the base before any logic
        /// element is built.
        /// </summary>
        public SystemMessagePanelLogic(AssetBundle source = null)
			:base("UserInterface/CombatUI/Panels/SystemMessagePanel", source)
        {
			CreateLogicInstances();
        }

		void CreateLogicInstances()
		{
            LogicElementList = new System.Collections.Generic.List<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicElement>();
		
            SystemMessagePanel = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicPanel(null, "/SystemMessagePanel/SystemMessagePanel");
            // The base's Panel and SystemMessagePanel refer to the same object.
            Panel = SystemMessagePanel;
            	Message = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(SystemMessagePanel, "/SystemMessagePanel/Message");
                    // Message is kept both in the flat element list and among the panel's
                    // children.
                    LogicElementList.Add(Message);
                    SystemMessagePanel.Children.Add(Message);
		}

        public override void Dispose()
        {
            if (mAnimations != null) mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }

        #endregion
        #region Methods

        /// <summary>
        /// Creates the animation repository. The panel shows
        /// the help text's temporary message, the help message panel its permanent one.
        /// </summary>
        public void SetData(Dalvevio.Unity.NGUI.DataBinding.IObservableValue<bool> isVisible, IHelpTextViewModel helpText, Interfaces.UserInterface.IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // A null or empty temporary text hides the panel even when isVisible is true.
            mBindings.MultiBind(isVisible, helpText.TemporaryText, Utilities.Panel.Visible(this), (visible, text) => visible && !string.IsNullOrEmpty(text));
            // Worked case: isVisible false with a non-empty text gives false, so the panel is
            // hidden while the label still holds the text.
            mBindings.Bind(helpText.TemporaryText, Message.Text());
            // The bindings are initialized only after both are registered, and the animations
            // start after that.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        protected override void InitializeLogicClass()
        {
        }

        #endregion
    }
}
