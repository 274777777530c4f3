/*
 * Wraps the CombatUI InfoOverlayEnemyShipPanel prefab from the given asset bundle, using the same
 * layout as the characters overlay. A root panel holds arrow overlay, border and arrow background
 * sprites, a text label and a background sprite. The base class receives the resource path and
 * bundle, and the constructor then builds the element tree. No data setter or initialization logic
 * is present, so callers reach the elements through the public properties.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System.Collections.Generic;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface.InfoOverlayEnemyShipPanel;

namespace RENSAREN.Client.UserInterface.InfoOverlayEnemyShipPanel
{
    public class InfoOverlayEnemyShipPanelLogic : AParsedUserInterfaceBase, IInfoOverlayEnemyShipPanel
    {

       public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel InfoOverlayEnemyShipPanel { get; private set; }

       public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite ArrowOverlay { get; private set; }

       public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite Border { get; private set; }

       public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite ArrowBackground { get; private set; }

       public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel Text { get; private set; }

       public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite Background { get; private set; }

        public InfoOverlayEnemyShipPanelLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/InfoOverlayEnemyShipPanel", source)
        {
         CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Created before any element is registered. The root panel, built with a null parent,
            // becomes the base Panel and stays out of this list, which holds only the five
            // children.
            this.LogicElementList = new List<ILogicElement>();
            this.InfoOverlayEnemyShipPanel = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicPanel(null, "/InfoOverlayEnemyShipPanel/InfoOverlayEnemyShipPanel");
            this.Panel = this.InfoOverlayEnemyShipPanel;
            
			// Each child is constructed with the root as parent and a path
			// /InfoOverlayEnemyShipPanel/<name>, then added to LogicElementList and to the root's
			// Children, keeping the two collections in matching order.
			ArrowOverlay = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(this.InfoOverlayEnemyShipPanel, "/InfoOverlayEnemyShipPanel/ArrowOverlay");
            this.LogicElementList.Add(ArrowOverlay);
            this.InfoOverlayEnemyShipPanel.Children.Add(ArrowOverlay);
			
			Border = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(this.InfoOverlayEnemyShipPanel, "/InfoOverlayEnemyShipPanel/Border");
            this.LogicElementList.Add(Border);
            this.InfoOverlayEnemyShipPanel.Children.Add(Border);
			
			ArrowBackground = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(this.InfoOverlayEnemyShipPanel, "/InfoOverlayEnemyShipPanel/ArrowBackground");
            this.LogicElementList.Add(ArrowBackground);
            this.InfoOverlayEnemyShipPanel.Children.Add(ArrowBackground);
			
			// The label is the only child typed as ILogicLabel; all the other children are
			// sprites.
			Text = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(this.InfoOverlayEnemyShipPanel, "/InfoOverlayEnemyShipPanel/Text");
            this.LogicElementList.Add(Text);
            this.InfoOverlayEnemyShipPanel.Children.Add(Text);
			
			Background = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(this.InfoOverlayEnemyShipPanel, "/InfoOverlayEnemyShipPanel/Background");
            this.LogicElementList.Add(Background);
            this.InfoOverlayEnemyShipPanel.Children.Add(Background);
        }

        /// <summary>
        /// Left empty: unlike the icon-text panel, this class configures nothing on its elements
        /// after creation.
        /// </summary>
        protected override void InitializeLogicClass()
        {

        }
    }
}
