/*
 * Builds the logic side of a leaderboard panel from its prefab in the given asset bundle: a root
 * panel holding one background dragger, which SetData hooks to the draggable panel that the
 * background's drags should move.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.LeaderboardBackgroundDraggerPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LeaderboardBackgroundDraggerPanel
{
    public class LeaderboardBackgroundDraggerPanelLogic : AParsedUserInterfaceBase, ILeaderboardBackgroundDraggerPanel
    {
        public ILogicPanel LeaderboardBackgroundDraggerPanel { get; private set; }

        public ILogicDragPanelContents BackgroundDragger { get; private set; }

        public LeaderboardBackgroundDraggerPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/LeaderboardBackgroundDraggerPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            // The root panel has no parent and stays out of LogicElementList, which lists only the
            // dragger.
            LeaderboardBackgroundDraggerPanel = new LogicPanel(null, "/LeaderboardBackgroundDraggerPanel/LeaderboardBackgroundDraggerPanel");
            Panel = LeaderboardBackgroundDraggerPanel;
            BackgroundDragger = new LogicDragPanelContents(LeaderboardBackgroundDraggerPanel, "/LeaderboardBackgroundDraggerPanel/BackgroundDragger");
            LogicElementList.Add(BackgroundDragger);
            // The dragger is both listed as a logic element and added to the root panel's
            // children.
            LeaderboardBackgroundDraggerPanel.Children.Add(BackgroundDragger);
        }

        /// <summary>
        /// Nothing to set up here, since the constructor already made every element.
        /// </summary>
        protected override void InitializeLogicClass()
        {
            
        }

        /// <summary>
        /// Each call replaces the draggable panel that the dragger drives.
        /// </summary>
        public void SetData(ILogicDraggablePanel draggablePanel)
        {
            BackgroundDragger.DraggablePanel = draggablePanel;
        }
    }
}
