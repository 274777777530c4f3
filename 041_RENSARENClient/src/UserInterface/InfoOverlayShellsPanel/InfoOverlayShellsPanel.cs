using System.Collections.Generic;
using UnityEngine;

using Dalvevio.Core.Unity;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

using RENSAREN.Client.Interfaces.UserInterface.InfoOverlayShellsPanel;

/// <summary>
/// DO NOT CHANGE THIS FILE, IT IS GENERATED FROM SCRATCH BEFORE EVERY COMPILE!
/// Auto generated script.
/// Contains the logic of the parsed user interface InfoOverlayShellsPanel.
/// </summary>
namespace RENSAREN.Client.UserInterface.InfoOverlayShellsPanel
{
    /// <summary>
    /// The smallest of the three overlays: a root panel with Border, Text and Background only, with
    /// no arrow sprites, exposed through IInfoOverlayShellsPanel.
    /// </summary>
    public class InfoOverlayShellsPanelLogic : AParsedUserInterfaceBase, IInfoOverlayShellsPanel
    {
        #region Auto generated logic references

        /// <summary>
        /// Assigned only in CreateLogicInstances; the private setters keep the references fixed
        /// after construction.
        /// </summary>
        private ILogicPanel _InfoOverlayShellsPanel;
        private ILogicSprite _Border;
        private ILogicLabel _Text;
        private ILogicSprite _Background;

        public ILogicPanel InfoOverlayShellsPanel { get { return _InfoOverlayShellsPanel; } private set { _InfoOverlayShellsPanel = value; } }

        public ILogicSprite Border { get { return _Border; } private set { _Border = value; } }

        public ILogicLabel Text { get { return _Text; } private set { _Text = value; } }

        public ILogicSprite Background { get { return _Background; } private set { _Background = value; } }

        #endregion

        #region Creation of component logic

        /// <summary>
        /// Initializes the logic component.
        /// </summary>
        /// <param name="source">The user interface element(s) from the asset.</param>
        public InfoOverlayShellsPanelLogic( AssetBundle source ) : base( "UserInterface/CombatUI/Panels/InfoOverlayShellsPanel", source )
        {
            // Creates all handles during construction, so callers never see them unset.
            CreateLogicInstances();
        }

        /// <summary>
        /// Create corresponding logic instances for each GameObject.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List< ILogicElement >();
            // Root with a null parent; the three children below use it as their parent.
            InfoOverlayShellsPanel = new LogicPanel( null, "/InfoOverlayShellsPanel/InfoOverlayShellsPanel" );
            // Exposes the root through the base class Panel member.
            Panel = InfoOverlayShellsPanel;
            // Children are added to both LogicElementList and the panel's Children, giving three
            // entries in each.
            Border = new LogicSprite( InfoOverlayShellsPanel, "/InfoOverlayShellsPanel/Border" );
            LogicElementList.Add( Border );
            InfoOverlayShellsPanel.Children.Add( Border );
            Text = new LogicLabel( InfoOverlayShellsPanel, "/InfoOverlayShellsPanel/Text" );
            LogicElementList.Add( Text );
            InfoOverlayShellsPanel.Children.Add( Text );
            Background = new LogicSprite( InfoOverlayShellsPanel, "/InfoOverlayShellsPanel/Background" );
            LogicElementList.Add( Background );
            InfoOverlayShellsPanel.Children.Add( Background );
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
