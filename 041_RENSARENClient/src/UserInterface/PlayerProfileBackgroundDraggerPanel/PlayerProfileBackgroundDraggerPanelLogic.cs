using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface.PlayerProfileBackgroundDraggerPanel;
// ReSharper disable SuspiciousTypeConversion.Global

namespace RENSAREN.Client.UserInterface.PlayerProfileBackgroundDraggerPanel
{
    /// <summary>
    /// Parsed user interface PlayerProfileBackgroundDraggerPanel.
    /// This UI class can be used to parse native C# code with a Unity object. Therefore all components and gameObjects
    /// of the Unity object, which is given as an constructor argument, are categorized and parsed into properties.    
    /// </summary>
    public class PlayerProfileBackgroundDraggerPanelLogic : AParsedUserInterfaceBase, IPlayerProfileBackgroundDraggerPanel
    {
            /// <summary>
            /// Gets or sets the player profile background dragger panel.
            /// </summary>
            /// <value>The player profile background dragger panel.</value>
            public ILogicPanel PlayerProfileBackgroundDraggerPanel { get; private set; }
            /// <summary>
            /// Gets or sets the background dragger.
            /// </summary>
            /// <value>The background dragger.</value>
            public ILogicDragPanelContents BackgroundDragger { get; private set; }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PlayerProfileBackgroundDraggerPanelLogic" /> class.
        /// </summary>
        /// <param name="source">Asset Bundle.</param>
        public PlayerProfileBackgroundDraggerPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/PlayerProfileBackgroundDraggerPanel", source)
        {
            // Runs inside the constructor, so the panel and dragger properties are set before any
            // caller can reach the instance.
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            // The panel is the root of this UI, so it gets no parent element; its path is resolved
            // inside the loaded prefab.
            PlayerProfileBackgroundDraggerPanel = new LogicPanel(null, "/PlayerProfileBackgroundDraggerPanel/PlayerProfileBackgroundDraggerPanel");
            // The base class works through Panel, so it must point at the same root object exposed
            // by the named property.
            Panel = PlayerProfileBackgroundDraggerPanel;
            BackgroundDragger = new LogicDragPanelContents(PlayerProfileBackgroundDraggerPanel, "/PlayerProfileBackgroundDraggerPanel/BackgroundDragger");
            // Only the dragger goes into LogicElementList; the root panel is reachable through
            // Panel instead.
            LogicElementList.Add(BackgroundDragger);
            // The dragger is created with the panel as parent and also added to its Children,
            // keeping both links consistent.
            PlayerProfileBackgroundDraggerPanel.Children.Add(BackgroundDragger);
        }

        /// <inheritdoc />
        protected override void InitializeLogicClass()
        {
        }

        /// <summary>
        /// Replaces whatever panel the dragger moved before; the value is passed through without a
        /// null check.
        /// </summary>
        public void SetData(ILogicDraggablePanel dragablePanel)
        {
            BackgroundDragger.DraggablePanel = dragablePanel;
        }
    }
}
