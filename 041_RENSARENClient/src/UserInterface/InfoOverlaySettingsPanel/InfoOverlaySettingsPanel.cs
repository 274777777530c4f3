/*
 * Builds the logic layer for the Settings info-overlay asset. The base class gets the asset path
 * and bundle first, and then a root panel with five children is created. The children are an arrow
 * overlay, a border, an arrow background, a text label and a background. Each child is given the
 * root as parent and a path under /InfoOverlaySettingsPanel/. It is then listed in
 * LogicElementList and in the root's Children, and the root itself is handed to Panel.
 */
using System.Collections.Generic;
using UnityEngine;

using Dalvevio.Core.Unity;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

using RENSAREN.Client.Interfaces.UserInterface.InfoOverlaySettingsPanel;

/// <summary>
/// DO NOT CHANGE THIS FILE, IT IS GENERATED FROM SCRATCH BEFORE EVERY COMPILE!
/// Auto generated script.
/// Contains the logic of the parsed user interface InfoOverlaySettingsPanel.
/// </summary>
namespace RENSAREN.Client.UserInterface.InfoOverlaySettingsPanel
{
    /// <summary>
    /// Implements IInfoOverlaySettingsPanel by exposing each element as a property; only the
    /// private setters used in CreateLogicInstances can change them.
    /// </summary>
    public class InfoOverlaySettingsPanelLogic : AParsedUserInterfaceBase, IInfoOverlaySettingsPanel
    {
        #region Auto generated logic references

        /// <summary>
        /// These fields remain null until CreateLogicInstances has been called from the
        /// constructor.
        /// </summary>
        private ILogicPanel _InfoOverlaySettingsPanel;
        private ILogicSprite _ArrowOverlay;
        private ILogicSprite _Border;
        private ILogicSprite _ArrowBackground;
        private ILogicLabel _Text;
        private ILogicSprite _Background;

        public ILogicPanel InfoOverlaySettingsPanel { get { return _InfoOverlaySettingsPanel; } private set { _InfoOverlaySettingsPanel = value; } }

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
        public InfoOverlaySettingsPanelLogic( AssetBundle source ) : base( "UserInterface/CombatUI/Panels/InfoOverlaySettingsPanel", source )
        {
            // Called after the base constructor, so the elements exist as soon as the object is
            // built.
            CreateLogicInstances();
        }

        /// <summary>
        /// Create corresponding logic instances for each GameObject.
        /// </summary>
        private void CreateLogicInstances()
        {
            // Replacing the list rather than clearing it means each call starts from an empty
            // LogicElementList.
            LogicElementList = new List< ILogicElement >();
            // The root takes a null parent and is kept out of LogicElementList, so code walking
            // that list sees only the five children.
            InfoOverlaySettingsPanel = new LogicPanel( null, "/InfoOverlaySettingsPanel/InfoOverlaySettingsPanel" );
            // Stores the root in the inherited Panel member.
            Panel = InfoOverlaySettingsPanel;
            // The create, list and register steps repeat for each child, which keeps
            // LogicElementList and Children in the same order.
            ArrowOverlay = new LogicSprite( InfoOverlaySettingsPanel, "/InfoOverlaySettingsPanel/ArrowOverlay" );
            LogicElementList.Add( ArrowOverlay );
            InfoOverlaySettingsPanel.Children.Add( ArrowOverlay );
            Border = new LogicSprite( InfoOverlaySettingsPanel, "/InfoOverlaySettingsPanel/Border" );
            LogicElementList.Add( Border );
            InfoOverlaySettingsPanel.Children.Add( Border );
            ArrowBackground = new LogicSprite( InfoOverlaySettingsPanel, "/InfoOverlaySettingsPanel/ArrowBackground" );
            LogicElementList.Add( ArrowBackground );
            InfoOverlaySettingsPanel.Children.Add( ArrowBackground );
            // The label is created like the sprites but as a LogicLabel, the one child that is not
            // a sprite.
            Text = new LogicLabel( InfoOverlaySettingsPanel, "/InfoOverlaySettingsPanel/Text" );
            LogicElementList.Add( Text );
            InfoOverlaySettingsPanel.Children.Add( Text );
            Background = new LogicSprite( InfoOverlaySettingsPanel, "/InfoOverlaySettingsPanel/Background" );
            LogicElementList.Add( Background );
            InfoOverlaySettingsPanel.Children.Add( Background );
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
