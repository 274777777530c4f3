/*
 * Builds the logic model for the combat chat content button: a root panel, a button and an icon.
 * The constructor creates these three elements and links the two children to the panel. Nothing
 * else happens: no SetData, bindings, animations or Dispose override. Any data or click handling
 * has to be attached from outside through the exposed Button and Icon properties.
 */
namespace RENSAREN.Client.UserInterface.CombatChatContentButtonPanel
{
    using System.Collections.Generic;

    using Dalvevio.Unity;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI;
    using Dalvevio.Unity.NGUI.DataBinding;
    using global::RENSAREN.Client.UserInterface.Animations;

    public class CombatChatContentButtonPanelLogic : AParsedUserInterfaceBase, Interfaces.UserInterface.CombatChatContentButtonPanel.ICombatChatContentButtonPanel
    {
        public ILogicPanel CombatChatContentButtonPanel { get; private set; }
        public ILogicButton Button { get; private set; }
        public ILogicSprite Icon { get; private set; }
        
        public CombatChatContentButtonPanelLogic(UnityEngine.AssetBundle source)
            : base("UserInterface/CombatUI/Panels/CombatChatContentButtonPanel", source)
        {
            CreateLogicInstances();
        }


        private void CreateLogicInstances()
        {
            // After construction the list holds exactly Button and Icon, because the root panel
            // itself is not added.
            LogicElementList = new List<ILogicElement>();

            CombatChatContentButtonPanel = new LogicPanel(null, "/CombatChatContentButtonPanel/CombatChatContentButtonPanel");
            Panel = CombatChatContentButtonPanel;

            // Each child's path starts with the panel name, and the panel is passed in as its
            // logic parent.
            Button = new LogicButton(CombatChatContentButtonPanel, "/CombatChatContentButtonPanel/ScaleGroup/Button");
            LogicElementList.Add(Button);
            CombatChatContentButtonPanel.Children.Add(Button);

            // The icon's path is nested under the button, but its logic parent is the panel.
            Icon = new LogicSprite(CombatChatContentButtonPanel, "/CombatChatContentButtonPanel/ScaleGroup/Button/Icon");
            LogicElementList.Add(Icon);
            CombatChatContentButtonPanel.Children.Add(Icon);
        }

        /// <summary>
        /// Empty override, so the base class gets no extra initialization from this panel.
        /// </summary>
        protected override void InitializeLogicClass() { }
    }
}
