/*
 * Wraps the black-screen chat panel prefab with only a root panel and a background sprite, both
 * created in the constructor. It has no data, bindings or animations, and its logic-class
 * initialization does nothing.
 */
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenChatPanel;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using UnityEngine;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;

namespace RENSAREN.Client.UserInterface.BlackScreenChatPanel
{
    public class BlackScreenChatPanelLogic : AParsedUserInterfaceBase, IBlackScreenChatPanel
    {
        public ILogicPanel BlackScreenChatPanel { get; private set; }
        public ILogicSprite Background { get; private set; }

        public BlackScreenChatPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/BlackScreenChatPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            this.BlackScreenChatPanel = new LogicPanel(null, "/BlackScreenChatPanel/BlackScreenChatPanel");
            this.Panel = this.BlackScreenChatPanel;
            // The sprite is added both to LogicElementList and to the panel's Children, as in the
            // other panels.
            Background = new LogicSprite(this.BlackScreenChatPanel, "/BlackScreenChatPanel/Background");
            LogicElementList.Add(Background);
            this.BlackScreenChatPanel.Children.Add(Background);
        }

        protected override void InitializeLogicClass()
        {
        }
    }
}
