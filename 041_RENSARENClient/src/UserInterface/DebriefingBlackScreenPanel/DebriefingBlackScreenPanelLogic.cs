using Dalvevio.Unity;
using RENSAREN.Client.Interfaces.UserInterface.DebriefingBlackScreenPanel;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using UnityEngine;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.DebriefingBlackScreenPanel
{
    /// <summary>
    /// DebriefingBlackScreenPanel class
    /// </summary>
    public class DebriefingBlackScreenPanelLogic : AParsedUserInterfaceBase, IDebriefingBlackScreenPanel
    {
        /// <summary>
        /// DebriefingBlackScreenPanel
        /// </summary>
        public ILogicPanel DebriefingBlackScreenPanel { private set; get; }

        /// <summary>
        /// Background
        /// </summary>
        public ILogicSprite Background { private set; get; }

        /// <summary>
        /// Create a new instance
        /// </summary>
        /// <param name="source">The AssetBundle containing the user interface</param>
        public DebriefingBlackScreenPanelLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/DebriefingBlackScreenPanel", source) 
        {
            // Elements must exist before the base class initialization hooks run against them.
            CreateLogicInstances();
        }

        /// <summary>
        /// Creates the logic instances.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();
            // The root panel has no parent, and its path must match the prefab hierarchy or the
            // element cannot be resolved.
            DebriefingBlackScreenPanel = new LogicPanel(null, "/DebriefingBlackScreenPanel/DebriefingBlackScreenPanel");
            // The base class uses Panel for show and hide, so it must be assigned to the root
            // before children are added.
            Panel = DebriefingBlackScreenPanel;
            Background = new LogicSprite(DebriefingBlackScreenPanel, "/DebriefingBlackScreenPanel/Background");
            // Elements have to be in both the flat list and the panel's child list; leaving one
            // out breaks either lookup or hierarchy.
            LogicElementList.Add(Background);
            DebriefingBlackScreenPanel.Children.Add(Background);
        }

        /// <summary>
        /// Abstract method, which is executed after parsing
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }
    }
}
