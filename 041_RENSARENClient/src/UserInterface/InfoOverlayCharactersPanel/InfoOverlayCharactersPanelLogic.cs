/*
 * Wraps the CombatUI InfoOverlayCharactersPanel prefab from the given asset bundle as a root panel
 * with five children: sprites for the arrow overlay, border and arrow background, a text label,
 * and a background sprite. The constructor passes the resource path and bundle to the base class
 * and then builds the tree. The class exposes the elements only as properties and sets no data.
 * Its InitializeLogicClass hook is empty, so the label is filled, if at all, through the Text
 * property from outside.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System.Collections.Generic;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface.InfoOverlayCharactersPanel;

namespace RENSAREN.Client.UserInterface.InfoOverlayCharactersPanel
{
    public class InfoOverlayCharactersPanelLogic : AParsedUserInterfaceBase, IInfoOverlayCharactersPanel
    {

       public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel InfoOverlayCharactersPanel { get; private set; }

       public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite ArrowOverlay { get; private set; }

       public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite Border { get; private set; }

       public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite ArrowBackground { get; private set; }

       public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel Text { get; private set; }

       public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite Background { get; private set; }

        public InfoOverlayCharactersPanelLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/InfoOverlayCharactersPanel", source)
        {
         CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // LogicElementList must exist before the children are added. The root panel itself,
            // created with a null parent, goes only to the base Panel property and not into this
            // list.
            this.LogicElementList = new List<ILogicElement>();
            this.InfoOverlayCharactersPanel = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicPanel(null, "/InfoOverlayCharactersPanel/InfoOverlayCharactersPanel");
            this.Panel = this.InfoOverlayCharactersPanel;
            
			// Every child follows the same three steps. It is constructed with the root as parent
			// and a path of the form /InfoOverlayCharactersPanel/<name>, added to
			// LogicElementList, then added to the root's Children. Both collections therefore end
			// up holding the five children in the same order.
			ArrowOverlay = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(this.InfoOverlayCharactersPanel, "/InfoOverlayCharactersPanel/ArrowOverlay");
            this.LogicElementList.Add(ArrowOverlay);
            this.InfoOverlayCharactersPanel.Children.Add(ArrowOverlay);
			
			Border = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(this.InfoOverlayCharactersPanel, "/InfoOverlayCharactersPanel/Border");
            this.LogicElementList.Add(Border);
            this.InfoOverlayCharactersPanel.Children.Add(Border);
			
			ArrowBackground = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(this.InfoOverlayCharactersPanel, "/InfoOverlayCharactersPanel/ArrowBackground");
            this.LogicElementList.Add(ArrowBackground);
            this.InfoOverlayCharactersPanel.Children.Add(ArrowBackground);
			
			Text = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(this.InfoOverlayCharactersPanel, "/InfoOverlayCharactersPanel/Text");
            this.LogicElementList.Add(Text);
            this.InfoOverlayCharactersPanel.Children.Add(Text);
			
			// Background is created last, after the label, so it sits at the end of both
			// collections.
			Background = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(this.InfoOverlayCharactersPanel, "/InfoOverlayCharactersPanel/Background");
            this.LogicElementList.Add(Background);
            this.InfoOverlayCharactersPanel.Children.Add(Background);
        }

        protected override void InitializeLogicClass()
        {

        }
    }
}
