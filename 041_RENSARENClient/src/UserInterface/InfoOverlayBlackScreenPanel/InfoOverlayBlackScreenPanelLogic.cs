/*
 * Wraps the CombatUI InfoOverlayBlackScreenPanel prefab from the given asset bundle as a root
 * panel holding a single background sprite. The constructor passes the resource path and bundle to
 * the base class, then builds the element tree. There is no data to set, and InitializeLogicClass
 * adds nothing.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System.Collections.Generic;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface.InfoOverlayBlackScreenPanel;

namespace RENSAREN.Client.UserInterface.InfoOverlayBlackScreenPanel
{
    public class InfoOverlayBlackScreenPanelLogic : AParsedUserInterfaceBase, IInfoOverlayBlackScreenPanel
    {

       public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel InfoOverlayBlackScreenPanel { get; private set; }

       public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite Background { get; private set; }

        public InfoOverlayBlackScreenPanelLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/InfoOverlayBlackScreenPanel", source)
        {
         CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // The root panel has a null parent and is exposed through the base Panel property, but
            // it is not added to LogicElementList; only its child is.
            this.LogicElementList = new List<ILogicElement>();
            this.InfoOverlayBlackScreenPanel = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicPanel(null, "/InfoOverlayBlackScreenPanel/InfoOverlayBlackScreenPanel");
            this.Panel = this.InfoOverlayBlackScreenPanel;
            
			// The same instance is parented to the root and added to its Children, using the path
			// /InfoOverlayBlackScreenPanel/Background.
			Background = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(this.InfoOverlayBlackScreenPanel, "/InfoOverlayBlackScreenPanel/Background");
            this.LogicElementList.Add(Background);
            this.InfoOverlayBlackScreenPanel.Children.Add(Background);
        }

        protected override void InitializeLogicClass()
        {

        }
    }
}
