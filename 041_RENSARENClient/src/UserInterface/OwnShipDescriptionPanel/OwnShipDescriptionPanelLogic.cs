/*
 * Maps the own-ship description prefab to logic elements: a root panel holding a tiled background
 * sprite, a name frame sprite and a name label. The constructor loads the panel path from the
 * given asset bundle and creates the elements straight away. Each element is added to both
 * LogicElementList and the panel's Children. No data is bound, and initialization does nothing.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.OwnShipDescriptionPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.OwnShipDescriptionPanel
{
    public class OwnShipDescriptionPanelLogic : AParsedUserInterfaceBase, IOwnShipDescriptionPanel
    {
        public ILogicPanel OwnShipDescriptionPanel { get; private set; }
        public ILogicSprite OwnShipBackgroundTiled { get; private set; }
        public ILogicSprite OwnShipNameFrame { get; private set; }
        public ILogicLabel OwnShipNameLabel { get; private set; }

        /// <summary>
        /// The asset bundle has no default value here, so callers must pass one.
        /// </summary>
        public OwnShipDescriptionPanelLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/OwnShipDescriptionPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();
            OwnShipDescriptionPanel = new LogicPanel(null, "/OwnShipDescriptionPanel/OwnShipDescriptionPanel");
            // The base class's Panel refers to the same root panel object.
            Panel = OwnShipDescriptionPanel;

            OwnShipBackgroundTiled = new LogicSprite(OwnShipDescriptionPanel, "/OwnShipDescriptionPanel/OwnShipBackgroundTiled");
            LogicElementList.Add(OwnShipBackgroundTiled);
            OwnShipDescriptionPanel.Children.Add(OwnShipBackgroundTiled);

            OwnShipNameFrame = new LogicSprite(OwnShipDescriptionPanel, "/OwnShipDescriptionPanel/OwnShipNameFrame");
            LogicElementList.Add(OwnShipNameFrame);
            OwnShipDescriptionPanel.Children.Add(OwnShipNameFrame);

            OwnShipNameLabel = new LogicLabel(OwnShipDescriptionPanel, "/OwnShipDescriptionPanel/OwnShipNameLabel");
            LogicElementList.Add(OwnShipNameLabel);
            OwnShipDescriptionPanel.Children.Add(OwnShipNameLabel);

        }

        /// <summary>
        /// Nothing is set up at initialization; the elements keep the state the prefab gives them.
        /// </summary>
        protected override void InitializeLogicClass()
        {

        }
    }
}
