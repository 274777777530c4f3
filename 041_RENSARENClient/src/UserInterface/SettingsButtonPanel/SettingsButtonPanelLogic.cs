/*
 * Builds a combat UI panel made of one button and its icon, then connects it to caller-supplied
 * behaviour. SetData routes button clicks to a callback and ties the panel's visibility to an
 * observable boolean. Dispose releases those bindings before the base class tears down the panel.
 */
namespace RENSAREN.Client.UserInterface.SettingsButtonPanel
{
    using System;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI.DataBinding;
    using Client.Interfaces.UserInterface.SettingsButtonPanel;
    using global::UnityEngine;

    public class SettingsButtonPanelLogic : AParsedUserInterfaceBase, ISettingsButtonPanel
    {
        private readonly BindingRepository mBindings = new BindingRepository();

        public ILogicPanel SettingsButtonPanel { get; private set; }

        public ILogicButton Button { get; private set; }

        public ILogicSprite Icon { get; private set; }

        /// <summary>
        /// The asset bundle is optional here and defaults to null, which is passed on to the base
        /// constructor.
        /// </summary>
        public SettingsButtonPanelLogic(AssetBundle source = null) : base("UserInterface/CombatUI/Panels/SettingsButtonPanel", source)
        {
            this.CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            this.LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            this.SettingsButtonPanel = new LogicPanel(null, "/SettingsButtonPanel/SettingsButtonPanel"); 
            this.Panel = this.SettingsButtonPanel;

            // The button and icon sit under nested group paths but are registered as direct
            // children of the root panel.
            this.Button = new LogicButton(this.SettingsButtonPanel, "/SettingsButtonPanel/ButtonGroup/ScaleGroup/Button");
            this.LogicElementList.Add(this.Button);
            this.SettingsButtonPanel.Children.Add(this.Button);

            this.Icon = new LogicSprite(this.SettingsButtonPanel, "/SettingsButtonPanel/ButtonGroup/ScaleGroup/Icon");
            this.LogicElementList.Add(this.Icon);
            this.SettingsButtonPanel.Children.Add(this.Icon);
        }

        public void SetData(Action onQuitButtonClicked, IObservableValue<bool> isVisible)
        {
            // The supplied callback runs on each click of the button, whatever its parameter name
            // says.
            this.mBindings.Click(this.Button, onQuitButtonClicked);

            this.mBindings.Bind(isVisible, Utilities.Panel.Visible(this));
            // Initialize is called after both bindings are added, so it covers the click and the
            // visibility binding.
            this.mBindings.Initialize();
        }

        protected override void InitializeLogicClass()
        {
        }

        public override void Dispose()
        {
            // The bindings are released before the base class disposes the panel elements they
            // refer to.
            this.mBindings.Dispose();
            base.Dispose();
        }
    }
}
