/*
 * Builds a toggle-button panel from four sprites and one checkbox under a root panel, and links
 * the checkbox state to the drop shadow's visibility. The constructor creates the element tree.
 * InitializeLogicClass registers the toggle handler in mBindings, and Dispose releases those
 * bindings before disposing the base.
 */
using RENSAREN.Client.Interfaces.UserInterface.TestToggleButtonPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.TestToggleButtonPanel
{
    public class TestToggleButtonPanelLogic : Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI.AParsedUserInterfaceBase, ITestToggleButtonPanel
    {
        #region Properties

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel TestToggleButtonPanel { get; private set; }

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite Background { get; private set; }

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite DropShadow { get; private set; }

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite Icon { get; private set; }

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite Overlay { get; private set; }

        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicCheckbox Button { get; private set; }

        #endregion
        #region Repositories

        /// <summary>
        /// Holds the toggle subscription. It is created with the object, so it is never null when
        /// Dispose runs.
        /// </summary>
        readonly Dalvevio.Unity.NGUI.DataBinding.BindingRepository mBindings = new Dalvevio.Unity.NGUI.DataBinding.BindingRepository();

        #endregion
        #region Constructors

        public TestToggleButtonPanelLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/TestToggleButtonPanel", source)
        {
            CreateLogicInstances();
        }

        void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicElement>();

            // The root panel is also in the flat list, so the list holds six elements: the panel,
            // four sprites and the checkbox.
            TestToggleButtonPanel = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicPanel(null, "/TestToggleButtonPanel");
            LogicElementList.Add(TestToggleButtonPanel);
            	// Each sprite takes the root as its parent and is recorded in both the list and
            	// the root's Children.
            	Background = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(TestToggleButtonPanel, "/TestToggleButtonPanel/Background");
                    LogicElementList.Add(Background);
                    TestToggleButtonPanel.Children.Add(Background);
            	DropShadow = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(TestToggleButtonPanel, "/TestToggleButtonPanel/DropShadow");
                    LogicElementList.Add(DropShadow);
                    TestToggleButtonPanel.Children.Add(DropShadow);
            	Icon = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(TestToggleButtonPanel, "/TestToggleButtonPanel/Icon");
                    LogicElementList.Add(Icon);
                    TestToggleButtonPanel.Children.Add(Icon);
            	Overlay = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(TestToggleButtonPanel, "/TestToggleButtonPanel/Overlay");
                    LogicElementList.Add(Overlay);
                    TestToggleButtonPanel.Children.Add(Overlay);
            	// The checkbox is created last, after the sprites, so it sits last in both the
            	// list and Children.
            	Button = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicCheckbox(TestToggleButtonPanel, "/TestToggleButtonPanel/Button");
                    LogicElementList.Add(Button);
                    TestToggleButtonPanel.Children.Add(Button);
        }

        #endregion
        #region Methods

        protected override void InitializeLogicClass()
        {
            // Every toggle of Button calls ButtonStateChange with the new state.
            mBindings.ToggleClick(Button, ButtonStateChange);
        }
        private void ButtonStateChange(bool state)
        {
            // A checked button hides the shadow and an unchecked one shows it: state true gives
            // Visible false.
            DropShadow.Visible = !state;
        }
        public void Enable()
        {
        }

        public void Disable()
        {
        }

        private void SetScaling(float scale)
        {
            // Scale is applied to every entry, including the root panel, so one call gives all six
            // elements the same value.
            foreach (var element in LogicElementList)
                element.Scale = scale;
        }

        public override void Dispose()
        {
            // The bindings are released first, so the toggle handler is no longer registered when
            // the base disposes.
            mBindings.Dispose();
            base.Dispose();
        }

        #endregion

    }
}
