/*
 * Wraps the OwnShip info-overlay asset in logic objects. The constructor passes the asset path and
 * bundle to the base class, then builds one root panel and five child elements, each found by a
 * path string under the root. Each child is added both to the flat LogicElementList and to the
 * root panel's Children, while the root is reached only through Panel.
 */
using System.Collections.Generic;
using UnityEngine;

using Dalvevio.Core.Unity;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

using RENSAREN.Client.Interfaces.UserInterface.InfoOverlayOwnShipPanel;

/// <summary>
/// DO NOT CHANGE THIS FILE, IT IS GENERATED FROM SCRATCH BEFORE EVERY COMPILE!
/// Auto generated script.
/// Contains the logic of the parsed user interface InfoOverlayOwnShipPanel.
/// </summary>
namespace RENSAREN.Client.UserInterface.InfoOverlayOwnShipPanel
{
    /// <summary>
    /// Exposes each created element through a read-only property; the setters are private, so only
    /// CreateLogicInstances assigns them.
    /// </summary>
    public class InfoOverlayOwnShipPanelLogic : AParsedUserInterfaceBase, IInfoOverlayOwnShipPanel
    {
        #region Auto generated logic references

        /// <summary>
        /// These backing fields stay null until the constructor's call to CreateLogicInstances has
        /// run.
        /// </summary>
        private ILogicPanel _InfoOverlayOwnShipPanel;
        private ILogicSprite _ArrowOverlay;
        private ILogicSprite _Border;
        private ILogicSprite _ArrowBackground;
        private ILogicLabel _Text;
        private ILogicSprite _Background;

        public ILogicPanel InfoOverlayOwnShipPanel { get { return _InfoOverlayOwnShipPanel; } private set { _InfoOverlayOwnShipPanel = value; } }

        public ILogicSprite ArrowOverlay { get { return _ArrowOverlay; } private set { _ArrowOverlay = value; } }

        public ILogicSprite Border { get { return _Border; } private set { _Border = value; } }

        public ILogicSprite ArrowBackground { get { return _ArrowBackground; } private set { _ArrowBackground = value; } }

        public ILogicLabel Text { get { return _Text; } private set { _Text = value; } }

        public ILogicSprite Background { get { return _Background; } private set { _Background = value; } }

        #endregion

        #region Creation of component logic

        /// <summary>
        /// Initializes the logic component.
        /// </summary>
        /// <param name="source">The user interface element(s) from the asset.</param>
        public InfoOverlayOwnShipPanelLogic( AssetBundle source ) : base( "UserInterface/CombatUI/Panels/InfoOverlayOwnShipPanel", source )
        {
            // Runs after the base constructor has received the asset path and bundle, so every
            // element property is set once construction returns.
            CreateLogicInstances();
        }

        /// <summary>
        /// Create corresponding logic instances for each GameObject.
        /// </summary>
        private void CreateLogicInstances()
        {
            // A new list is made on each call, so repeated calls replace the earlier entries
            // instead of appending duplicates.
            LogicElementList = new List< ILogicElement >();
            // The root has a null parent because it is the top of this hierarchy, and it is never
            // added to LogicElementList.
            InfoOverlayOwnShipPanel = new LogicPanel( null, "/InfoOverlayOwnShipPanel/InfoOverlayOwnShipPanel" );
            // Hands the root to the inherited Panel member.
            Panel = InfoOverlayOwnShipPanel;
            // Each child follows the same three steps: create it with the root as parent and a
            // path of the form /InfoOverlayOwnShipPanel/name, add it to LogicElementList, then add
            // it to the root's Children. Both lists end up in the order ArrowOverlay, Border,
            // ArrowBackground, Text, Background.
            ArrowOverlay = new LogicSprite( InfoOverlayOwnShipPanel, "/InfoOverlayOwnShipPanel/ArrowOverlay" );
            LogicElementList.Add( ArrowOverlay );
            InfoOverlayOwnShipPanel.Children.Add( ArrowOverlay );
            Border = new LogicSprite( InfoOverlayOwnShipPanel, "/InfoOverlayOwnShipPanel/Border" );
            LogicElementList.Add( Border );
            InfoOverlayOwnShipPanel.Children.Add( Border );
            ArrowBackground = new LogicSprite( InfoOverlayOwnShipPanel, "/InfoOverlayOwnShipPanel/ArrowBackground" );
            LogicElementList.Add( ArrowBackground );
            InfoOverlayOwnShipPanel.Children.Add( ArrowBackground );
            // Text is the only label here; the other four children are sprites.
            Text = new LogicLabel( InfoOverlayOwnShipPanel, "/InfoOverlayOwnShipPanel/Text" );
            LogicElementList.Add( Text );
            InfoOverlayOwnShipPanel.Children.Add( Text );
            Background = new LogicSprite( InfoOverlayOwnShipPanel, "/InfoOverlayOwnShipPanel/Background" );
            LogicElementList.Add( Background );
            InfoOverlayOwnShipPanel.Children.Add( Background );
        }

        #endregion

        /// <summary>
        /// Initializes Values of the components of this user interface.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }

    }
}
